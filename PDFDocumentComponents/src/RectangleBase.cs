using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace PDFDocumentComponents
{
	/// <summary>
	/// A box shape with an optional fill and an optional outline; the rectangle and the ellipse.
	/// </summary>
	[Serializable]
	public abstract class RectangleBase : Shape, ISerializable, IXmlSerializable
	{
		protected RectangleBase()
		{
		}

		protected RectangleBase(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
