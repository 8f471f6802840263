using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace PDFDocumentComponents
{
	/// <summary>
	/// A straight line along one diagonal of its box.
	/// </summary>
	[Serializable]
	public abstract class LineBase : DiagonalShapeBase, ISerializable, IXmlSerializable
	{
		#region Constructors
		protected LineBase()
		{
		}

		protected LineBase(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
		#endregion

		/// <summary>
		/// True when the point, relative to the location, lies on the line.
		/// </summary>
		public override bool Contains(PointF pt)
		{
			PointF start;
			PointF end;
			GetDiagonal(m_typePosition, out start, out end);
			return IsNearSegment(start, end, pt, HitTolerance);
		}
	}
}
