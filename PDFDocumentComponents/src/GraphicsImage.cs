namespace PDFDocumentComponents
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// A picture on a page, or the page's background (a scanned form): a bitmap or a metafile,
    /// drawn at the page's zoom with its cropping, turn and transparency.
    /// </summary>
    [Serializable]
    public class GraphicsImage : ImageBase, ISerializable, IGraphicsUIElement, IXmlSerializable
    {
        #region Variables
        private string m_imageLocation;
        private bool m_isVisible = true;
        private bool m_changeless;
        private Graphics m_graphics;
        #endregion

        #region Constructors
        /// <summary>
        /// Used when the element is read from XML.
        /// </summary>
        protected GraphicsImage()
        {
        }

        /// <summary>
        /// Loads the picture from a file (a bitmap or a metafile), which is left unlocked.
        /// </summary>
        public GraphicsImage(string fileName)
        {
            byte[] data = File.ReadAllBytes(fileName);
            setImage(LoadImage(data), data);
            m_imageLocation = fileName;
        }

        public GraphicsImage(Image image)
        {
            setImage(image, null);
        }

        protected GraphicsImage(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            m_imageLocation = info.GetString("m_imageLocation");
            m_isVisible = info.GetBoolean("m_isVisible");
            m_changeless = info.GetBoolean("m_changeless");
        }
        #endregion

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("m_imageLocation", m_imageLocation);
            info.AddValue("m_isVisible", m_isVisible);
            info.AddValue("m_changeless", m_changeless);
        }

        #region IXmlSerializable Members
        public new void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);

            writer.WriteElementString("ImageLocation", m_imageLocation);
            writer.WriteElementString("IsVisible", m_isVisible ? "1" : "0");
            writer.WriteElementString("Changeless", m_changeless ? "1" : "0");
        }

        public new void ReadXml(XmlReader reader)
        {
            // The wrapper element written by UIElement is consumed here, and closed at the end.
            reader.ReadStartElement(typeof(GraphicsImage).Name);
            base.ReadXml(reader);

            if (!reader.IsStartElement("ImageLocation"))
            {
                throw new ArgumentException("ImageLocation");
            }
            string location = reader.ReadElementContentAsString();
            m_imageLocation = location.Length != 0 ? location : null;
            m_isVisible = XmlUtilities.ReadElementAsFlag(reader, "IsVisible");
            m_changeless = XmlUtilities.ReadElementAsFlag(reader, "Changeless");

            reader.ReadEndElement();
        }
        #endregion

        #region Properties
        public Graphics Graphics
        {
            get
            {
                return m_graphics;
            }
            set
            {
                m_graphics = value;
            }
        }

        /// <summary>
        /// The picture. Setting one of another pixel size shows it whole at the old scale (see
        /// ImageBase.setImage).
        /// </summary>
        public Image Image
        {
            get
            {
                return m_image;
            }
            set
            {
                setImage(value, null);
            }
        }

        /// <summary>
        /// The file the picture comes from, or null.
        /// </summary>
        public string ImageLocation
        {
            get
            {
                return m_imageLocation;
            }
            set
            {
                m_imageLocation = value;
            }
        }

        /// <summary>
        /// Keeps the picture as a file in the given folder (the shelf's): unless its file is
        /// already there, the picture is written there under a new name, and ImageLocation then
        /// names that file.
        /// </summary>
        public string AnotherPath
        {
            set
            {
                if (m_imageLocation != null && File.Exists(m_imageLocation) &&
                    string.Equals(Path.GetDirectoryName(Path.GetFullPath(m_imageLocation)),
                        Path.GetFullPath(value).TrimEnd(Path.DirectorySeparatorChar), StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }
                string fileName = CreateFileNameForImage(IsMetafile ? ".emf" : ".png", value);
                if (IsMetafile)
                {
                    File.WriteAllBytes(fileName, GetImageData());
                }
                else
                {
                    m_image.Save(fileName, ImageFormat.Png);
                }
                m_imageLocation = fileName;
            }
        }

        public bool IsMetafile
        {
            get
            {
                return m_image is Metafile;
            }
        }

        /// <summary>
        /// A background that cannot be picked on the page (a locked scanned form).
        /// </summary>
        public bool Changeless
        {
            get
            {
                return m_changeless;
            }
            set
            {
                m_changeless = value;
            }
        }

        /// <summary>
        /// When false the picture is not drawn (a hidden background); its contour still is.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                return m_isVisible;
            }
            set
            {
                m_isVisible = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// A new file name in the folder (the temporary folder when folder is empty); the
        /// extension includes its dot, as ".emf".
        /// </summary>
        public static string CreateFileNameForImage(string extension, string folder)
        {
            if (string.IsNullOrEmpty(folder))
            {
                folder = FolderPath.GetTempFolderPath();
            }
            return Path.Combine(folder, "Image_" + Guid.NewGuid().ToString("N") + extension);
        }

        public override void Draw(float left, float top, bool contour)
        {
            drawImage(left, top, contour, Page.Document.LogZoom);
        }

        /// <summary>
        /// Draws for printing: at 100 %, whatever the zoom of the document.
        /// </summary>
        public override void DrawPrint(float left, float top, bool contour)
        {
            drawImage(left, top, contour, 1f);
        }

        private void drawImage(float left, float top, bool contour, float zoom)
        {
            RectangleF rect = UIutility.ScaleRect(GetNormalizedRect(left, top), zoom);
            if (contour)
            {
                using (Pen pen = CreateStrokePen(true))
                {
                    m_graphics.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
                }
                return;
            }
            if (!m_isVisible || m_image == null)
            {
                return;
            }

            // Where the top-left, top-right and bottom-left corners of the shown part land after
            // the clockwise turn.
            PointF topLeft = new PointF(rect.Left, rect.Top);
            PointF topRight = new PointF(rect.Right, rect.Top);
            PointF bottomLeft = new PointF(rect.Left, rect.Bottom);
            PointF bottomRight = new PointF(rect.Right, rect.Bottom);
            PointF[] points;
            switch (quarterTurns(m_angle))
            {
                case 1:
                    points = new PointF[] { topRight, bottomRight, topLeft };
                    break;
                case 2:
                    points = new PointF[] { bottomRight, bottomLeft, topRight };
                    break;
                case 3:
                    points = new PointF[] { bottomLeft, topLeft, bottomRight };
                    break;
                default:
                    points = new PointF[] { topLeft, topRight, bottomLeft };
                    break;
            }

            // White and near-white (paper, scanning noise) is left out.
            using (Image transparent = m_isTransparent && !IsMetafile ? withoutWhite() : null)
            {
                Image image = transparent ?? m_image;
                if (m_graphics.DpiX == DocumentBase.Resolution)
                {
                    drawShownPart(m_graphics, image, points);
                    return;
                }
                // On a printer's Graphics Mono draws a picture given with a source rectangle 100/72
                // times too large, so the shown part is drawn at the printer's resolution into a
                // bitmap first, the points moved into it, and that is put into rect whole.
                float scale = m_graphics.DpiX / DocumentBase.Resolution;
                for (int i = 0; i < points.Length; i++)
                {
                    points[i] = new PointF((points[i].X - rect.X) * scale, (points[i].Y - rect.Y) * scale);
                }
                using (Bitmap part = new Bitmap((int)Math.Ceiling(rect.Width * scale), (int)Math.Ceiling(rect.Height * scale)))
                using (Graphics graphics = Graphics.FromImage(part))
                {
                    drawShownPart(graphics, image, points);
                    m_graphics.DrawImage(part, rect);
                }
            }
        }

        /// <summary>
        /// Draws the shown part (the cropping rectangle) of the picture so that its top-left,
        /// top-right and bottom-left corners land on the three points.
        /// </summary>
        private void drawShownPart(Graphics graphics, Image image, PointF[] points)
        {
            RectangleF shown = new RectangleF(PointF.Empty, m_croppingRect.Size);
            GraphicsState state = graphics.Save();
            using (Matrix matrix = new Matrix(shown, points))
            {
                graphics.MultiplyTransform(matrix);
            }
            graphics.DrawImage(image, shown, m_croppingRect, GraphicsUnit.Pixel);
            graphics.Restore(state);
        }

        /// <summary>
        /// A copy of the picture in which the pixels whose red, green and blue are each 240 or
        /// more are transparent.
        /// </summary>
        private Bitmap withoutWhite()
        {
            Bitmap copy = new Bitmap(m_image);
            BitmapData data = copy.LockBits(new Rectangle(Point.Empty, copy.Size), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            int[] pixels = new int[data.Stride / 4 * data.Height];
            Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);
            for (int i = 0; i < pixels.Length; i++)
            {
                if ((pixels[i] & 0xF0F0F0) == 0xF0F0F0)
                {
                    pixels[i] = 0;
                }
            }
            Marshal.Copy(pixels, 0, data.Scan0, pixels.Length);
            copy.UnlockBits(data);
            return copy;
        }
        #endregion
    }
}
