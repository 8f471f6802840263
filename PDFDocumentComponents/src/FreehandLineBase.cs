using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace PDFDocumentComponents
{
	/// <summary>
	/// A line drawn by hand, one or more strokes. The point (-1000,-1000) ends a stroke. The
	/// points follow the element's location and size as described in PointListShapeBase.
	/// </summary>
	[Serializable]
	public abstract class FreehandLineBase : PointListShapeBase, ISerializable, IXmlSerializable
	{
		#region Constructors
		protected FreehandLineBase()
		{
		}

		protected FreehandLineBase(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
		#endregion

		#region Properties
		public List<PointF> FreehandLinePoints
		{
			get
			{
				return m_points;
			}
		}
		#endregion

		/// <summary>
		/// True when the point, relative to the location, lies on one of the strokes.
		/// </summary>
		public override bool Contains(PointF pt)
		{
			for (int i = 0; i < m_points.Count; i++)
			{
				if (m_points[i].X == -1000)
				{
					continue;
				}
				PointF a = ToRelativePoint(m_points[i]);
				PointF b = a;
				if (i + 1 < m_points.Count && m_points[i + 1].X != -1000)
				{
					b = ToRelativePoint(m_points[i + 1]);
				}
				if (IsNearSegment(a, b, pt, HitTolerance))
				{
					return true;
				}
			}
			return false;
		}
	}
}
