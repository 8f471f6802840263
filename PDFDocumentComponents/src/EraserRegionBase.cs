/*
 * Keeps the list of rectangles that make up an erased area of a shape and edits it as the eraser
 * or uneraser is dragged. AddNewPart picks the action from the toggle state of the eraser and
 * uneraser commands and builds a square from the shared eraser size with GetEraserRect. It then
 * either adds the square (AddEraserRect) or carves it out of the stored rectangles
 * (AddUnEraserRect). The list is saved under the key "m_rects" for binary serialization and as a
 * counted Rects element for XML. The fill color goes through a static default that each instance
 * reads when built and writes when its own color changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace PDFDocumentComponents
{
	[Serializable]
	public abstract class EraserRegionBase : Shape, System.Runtime.Serialization.ISerializable, System.Xml.Serialization.IXmlSerializable
	{
		#region Variables
		/// <summary>
		/// EraseRegionRects returns this same instance, so edits made through the property change
		/// the region directly.
		/// </summary>
		protected List<RectangleF> m_rects = new List<RectangleF>();
		#endregion

		#region Constructors
		protected EraserRegionBase()
			: base()
		{
			UpdateDefaultOptions();
			// Subscribed after UpdateDefaultOptions, so a later fill color change on this instance
			// becomes the default for shapes created afterwards.
			this.FillColorChanged += new EventHandler(m_defaultFillColor_FillColorChanged);
		}
		#endregion

		#region Serialization Constructors
		protected EraserRegionBase(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
			m_rects = (List<RectangleF>)info.GetValue("m_rects", typeof(List<RectangleF>));
		}
		#endregion

		#region Instances
		protected static Color m_defaultFillColor = Color.White;
		protected static int m_sideWidth = 1;
		#endregion

		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("m_rects", m_rects);
		}

		#region IXmlSerializable Members

		public new void WriteXml(System.Xml.XmlWriter writer)
		{
			base.WriteXml(writer);

			writer.WriteElementString("RectsCount", this.RectsCount.ToString());
			writer.WriteStartElement("Rects");
			for (int i = 0; i < this.RectsCount; i++)
			{
				writer.WriteStartElement("Rect");
				XmlUtilities.WriteElement(writer, m_rects[i].Location);
				XmlUtilities.WriteElement(writer, m_rects[i].Size);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		public new void ReadXml(System.Xml.XmlReader reader)
		{
			base.ReadXml(reader);

			if (!reader.IsStartElement("RectsCount"))
			{
				throw new ArgumentException("RectsCount");
			}
			// ReadElementContentAsInt also moves past RectsCount, leaving the reader on the Rects
			// element checked next.
			int count = reader.ReadElementContentAsInt();

			if (!reader.IsStartElement("Rects"))
			{
				throw new ArgumentException("Rects");
			}
			reader.ReadStartElement();
			for (int i = 0; i < count; i++)
			{
				if (!reader.IsStartElement("Rect"))
				{
					throw new ArgumentException("Rect");
				}
				reader.ReadStartElement();
				PointF location = XmlUtilities.ReadElementAsPoint(reader);
				SizeF size = XmlUtilities.ReadElementAsSize(reader);
				RectangleF rect = new RectangleF(location, size);
				// Stored values are the read values times DocumentBase.ResolutionFactor; a factor
				// of 2 turns a read (10, 10, 5, 5) into (20, 20, 10, 10). Rectangles are appended
				// to whatever the list already holds.
				rect.X *= DocumentBase.ResolutionFactor;
				rect.Y *= DocumentBase.ResolutionFactor;
				rect.Width *= DocumentBase.ResolutionFactor;
				rect.Height *= DocumentBase.ResolutionFactor;
				m_rects.Add(rect);
				reader.ReadEndElement();
			}
			reader.ReadEndElement();
		}

		#endregion

		#region Properties
		public static Color DefaultFillColor
		{
			get
			{
				return EraserRegionBase.m_defaultFillColor;
			}
			set
			{
				EraserRegionBase.m_defaultFillColor = value;
			}
		}

		public List<RectangleF> EraseRegionRects
		{
			get
			{
				return m_rects;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("EraseRegionRects");
				}
				m_rects = value;
			}
		}

		public int RectsCount
		{
			get
			{
				return m_rects.Count;
			}
		}				
		#endregion

		#region Methods
		public void AddNewPart(PointF center)
		{
			// The eraser toggle is tested first, so when both are checked only erasing happens;
			// with neither checked, nothing changes.
			if (EraserCommand.Instance().Checked)
			{
				// A center of exactly (-1000, -1000) gets no eraser square: an empty rectangle at
				// that point is stored, and no covered rectangles are removed.
				if (center != new PointF(-1000f, -1000f))
				{
					RectangleF eraserRect = (RectangleF)GetEraserRect(Point.Round(center));
					AddEraserRect(eraserRect, true);
				}
				else
				{
					RectangleF eraserRect = new RectangleF(center, SizeF.Empty);
					AddEraserRect(eraserRect, false);
				}
			}
			else
			{
				if (UneraserCommand.Instance().Checked)
				{
					if (center != new PointF(-1000f, -1000f))
					{
						Rectangle eraserRect = EraserRegionBase.GetEraserRect(Point.Round(center));
						AddUnEraserRect((RectangleF)eraserRect, true);
					}
				}
			}
		}

		public void AddEraserRect(RectangleF rect, bool withClear)
		{
			EraseRegionRects.Add(rect);
			if (withClear)
			{
				// The new rectangle is added first; the pass then removes rectangles strictly
				// inside it, and it stays because it equals itself.
				clearRegionRect(rect);
			}
		}

		public void AddUnEraserRect(RectangleF rect, bool withClear)
		{
			// RectsCount is read again on each pass because pieces are inserted or removed inside
			// the loop.
			for (int i = 0; i < RectsCount; i++)
			{
				if (EraseRegionRects[i].IntersectsWith(rect))
				{
					RectangleF intersectRect = RectangleF.Intersect(EraseRegionRects[i], rect);
					// If the cut area covers the stored rectangle (rounded to whole units), the
					// stored one is removed. Otherwise the pieces from UIutility.CutRect replace
					// it in place, and i skips past them so they are not tested again.
					if (!rect.Contains((RectangleF)Rectangle.Round(EraseRegionRects[i])))
					{
						List<RectangleF> rects = UIutility.CutRect(EraseRegionRects[i], intersectRect);
						if (rects.Count != 0)
						{
							EraseRegionRects[i] = rects[0];
							for (int j = 1; j < rects.Count; j++)
							{
								EraseRegionRects.Insert(i + j, rects[j]);
							}
							i += rects.Count - 1;
						}
					}
					else
					{
						EraseRegionRects.RemoveAt(i);
						i--;
					}
				}
			}
			if (withClear)
			{
				// The no-argument overload then drops every rectangle with zero width or height.
				clearRegionRect();
			}
		}

		private void clearRegionRect()
		{
			for (int i = 0; i < EraseRegionRects.Count; i++)
			{
				RectangleF rr = EraseRegionRects[i];
				if (rr.Width == 0 || EraseRegionRects[i].Height == 0)
				{
					EraseRegionRects.RemoveAt(i);
					i--;
				}
			}
		}

		private void clearRegionRect(RectangleF rect)
		{
			for (int i = 0; i < EraseRegionRects.Count; i++)
			{
				if (rect.Contains(EraseRegionRects[i]) && !rect.Equals(EraseRegionRects[i]))
				{
					EraseRegionRects.RemoveAt(i);
					i--;
				}
			}
		}

		public static Rectangle GetEraserRect(Point location)
		{
			// Centers a square of EraserSize on location. Size 16 gives Inflate(8, 8), so (x-8,
			// y-8, 16, 16). Size 3 gives Inflate(1, 1), width 2, and the odd remainder makes it 3
			// by 3, the extra unit on the right and bottom.
			Rectangle eraserRect = new Rectangle(location, System.Drawing.Size.Empty);
			int wid = EraserSizeChangedCommand.EraserSize / 2;
			eraserRect.Inflate(wid, wid);
			int remainder = EraserSizeChangedCommand.EraserSize % 2;
			if (remainder != 0)
			{
				eraserRect.Width += remainder;
				eraserRect.Height += remainder;
			}
			return eraserRect;
		}

		public override void UpdateDefaultOptions()
		{
			this.FillColor = m_defaultFillColor;
		}
		#endregion

		private void m_defaultFillColor_FillColorChanged(object sender, EventArgs e)
		{
			m_defaultFillColor = this.FillColor;
		}
	}
}
