using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace PDFDocumentComponents
{
	/// <summary>
	/// A closed polygon. Its points follow the element's location and size as described in
	/// PointListShapeBase.
	/// </summary>
	[Serializable]
	public abstract class PolygonBase : PointListShapeBase, ISerializable, IXmlSerializable
	{
		#region Constructors
		protected PolygonBase()
		{
		}

		protected PolygonBase(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
		#endregion

		#region Properties
		public List<PointF> PolygonPoints
		{
			get
			{
				return m_points;
			}
		}
		#endregion

		/// <summary>
		/// True when the point, relative to the location, lies inside the polygon or on its
		/// outline.
		/// </summary>
		public override bool Contains(PointF pt)
		{
			if (m_points.Count == 0)
			{
				return false;
			}
			PointF[] points = new PointF[m_points.Count];
			for (int i = 0; i < points.Length; i++)
			{
				points[i] = ToRelativePoint(m_points[i]);
			}
			for (int i = 0; i < points.Length; i++)
			{
				if (IsNearSegment(points[i], points[(i + 1) % points.Length], pt, HitTolerance))
				{
					return true;
				}
			}
			if (points.Length < 3)
			{
				return false;
			}
			using (GraphicsPath path = new GraphicsPath())
			{
				path.AddPolygon(points);
				return path.IsVisible(pt);
			}
		}
	}
}
