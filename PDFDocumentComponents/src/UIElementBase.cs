/*
 * Defines the abstract base for elements placed on a page. It holds shared state such as the
 * owning page, name, freeze flag, annotation index and script strings, and leaves sizing, hit
 * testing and drawing to subclasses. The state round-trips through binary serialization
 * (GetObjectData paired with the protected SerializationInfo constructor) and through XML
 * (WriteXml paired with ReadXml). Both readers skip fields according to the static
 * DocumentBase.CurrentVersion, so that value must match the data before either runs. DrawContour
 * and the clipped Draw overload both route through the abstract three-argument Draw that each
 * subclass supplies.
 */
using System;
using System.Text;
using System.Runtime.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;


namespace PDFDocumentComponents
{
	[Serializable]
	public abstract class UIElementBase : ISerializable, IXmlSerializable
	{
        /// <summary>
        /// Raised by the Name setter on every assignment, including one that stores the same string
        /// again.
        /// </summary>
        public event EventHandler NameChanged;

		protected PageBase				m_page;
		private bool					m_isFreezed;
		private bool					m_isInFillerChangeable;
		protected string				m_oldShelfName;

		// Cache whether this instance is part of a document being printed; determines whether print hints are used.
		protected bool					m_printingState;

        /// <summary>
        /// Writes three entries keyed by name. The deserializing constructor reads them back but
        /// skips IsDefindUserName when DocumentBase.CurrentVersion is at most 17, and Name when it
        /// is at most 25.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("IsFreezed", IsFreezed);
            info.AddValue("IsDefindUserName", IsDefindUserName);
            info.AddValue("Name", this.Name);
            
        }

        /// <summary>
        /// Emits each flag as a child element with "1" or "0" text, in the fixed order ReadXml
        /// expects: IsFreezed, IsDefindUserName, IsInFillerChangeable.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            string strIsFreezed = IsFreezed ? "1" : "0";
            writer.WriteElementString("IsFreezed", strIsFreezed);

            string strIsDefindUserName = IsDefindUserName ? "1" : "0";
            writer.WriteElementString("IsDefindUserName", strIsDefindUserName);

            // This attribute tells whether users may change the element.
            string strFillerChangeable = IsInFillerChangeable ? "1" : "0";
            writer.WriteElementString("IsInFillerChangeable", strFillerChangeable);
        }

        /// <summary>
        /// Reads the elements by position: each one must be the next start element, or an
        /// ArgumentException carrying its name is thrown. The "1"/"0" text parses as an xs:boolean
        /// through ReadElementContentAsBoolean. With CurrentVersion 20, for example,
        /// IsDefindUserName is read but IsInFillerChangeable keeps its current value.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            if (!reader.IsStartElement("IsFreezed"))
            {
                throw new ArgumentException("IsFreezed");
            }

            bool isFreezed = reader.ReadElementContentAsBoolean();
            IsFreezed = isFreezed;

            // At version 17 or below no IsDefindUserName element is expected, and the flag keeps
            // its current value.
            if (DocumentBase.CurrentVersion > 17)
            {
                if (!reader.IsStartElement("IsDefindUserName"))
                {
                    throw new ArgumentException("IsDefindUserName");
                }

                bool isDefindUserName = reader.ReadElementContentAsBoolean();
                IsDefindUserName = isDefindUserName;
            }

            // At version 27 or below no IsInFillerChangeable element is expected.
            if (DocumentBase.CurrentVersion > 27)
            {
                if (!reader.IsStartElement("IsInFillerChangeable"))
                {
                    throw new ArgumentException("IsInFillerChangeable");
                }

                bool isInFillerChangeable = reader.ReadElementContentAsBoolean();
                IsInFillerChangeable = isInFillerChangeable;

            }
            
        }

        /// <summary>
        /// Returning null is the usual IXmlSerializable choice when no schema is provided.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

		protected UIElementBase()
		{
			
		}

		/// <summary>
		/// Restores the values GetObjectData wrote, with the same version gates. Name goes through
		/// its setter, but no NameChanged handler can be attached while the object is still being
		/// constructed, so no event fires.
		/// </summary>
		protected UIElementBase(SerializationInfo info,StreamingContext context)
		{
			IsFreezed = info.GetBoolean("IsFreezed");
            if (DocumentBase.CurrentVersion > 17)
            {
                IsDefindUserName = info.GetBoolean("IsDefindUserName");
            }

            if (DocumentBase.CurrentVersion > 25)
            {
                this.Name = info.GetString("Name");
            }
			
		}

		public virtual DocumentBase Document
		{
			get
			{
				// The document is reached through the page, so an element not yet placed on a page
				// reports null.
				return m_page != null ? m_page.Document : null;
			}
		}

		public string OldShelfName
		{
			get
			{
				return m_oldShelfName;			
			}
			set
			{
				m_oldShelfName = value;
			}
		}
		
		public virtual PageBase Page
		{
			get
			{
				return m_page;
			}
			set
			{
				m_page = value;
			}
		}

		/// <summary>
		/// Write-only; the value is stored in m_maxSize, which defaults to 1000 by 1000.
		/// </summary>
		public SizeF MaxSize
		{
			set
			{
				m_maxSize = value;
			}
		}
		public bool IsFreezed
		{
			get
			{
				return m_isFreezed;
			}
			set
			{
				m_isFreezed = value;
			}
		}


        public bool IsInFillerChangeable
        {
            get
            {
                return m_isInFillerChangeable;
            }
            set
            {
                m_isInFillerChangeable = value;
            }
        }

		public int AnnotIndex
		{
			get
			{
				return m_annotIndex;
			}
			set
			{
				m_annotIndex = value;
			}
		}

		public string Name
		{
			get
			{
				return m_name;
			}
			set
			{
				// The field is set before NameChanged fires, so handlers read the new name.
				m_name = value;
                if (NameChanged != null)
                {
                    NameChanged(this, new EventArgs());
                }
			}
		}
		public string ExtName
		{
			get
			{
				return m_extName;
			}
			set
			{
				m_extName = value;
			}
		}
		public string ScriptOnControlBeforeFormatting
		{
			get
			{
				return m_scriptOnControlBeforeFormatting;
			}
			set
			{ 
				m_scriptOnControlBeforeFormatting = value;
			}
		}
		public string ScriptOnControlOtherChanged
		{
			get
			{
				return m_scriptOnControlOtherChanged;
			}
			set
			{
				m_scriptOnControlOtherChanged = value;
			}
		}

        public bool IsDefindUserName
        {
            get
            {
                return m_isDefindUserName;
            }
            set
            {
                m_isDefindUserName = value;
            }

        }

		//
		// Summary:
		//		Flag to indicates whether this instance is part of a document being printed; determines whether print hints are used.
		//
		public bool PrintingState
		{
			get { return m_printingState; }
			set { m_printingState = value; }
		}

		public abstract SizeF Size
		{
			get;
			set;
		}

		public bool CheckClipIntersection
		{
			get { return m_checkClipIntersection; }
			set { m_checkClipIntersection = value; }
		}

		public virtual void DrawPrint(float left,float top,bool contour)
		{
		}

		/// <summary>
		/// The base version ignores clipRect and draws the whole element; subclasses can override
		/// it to use the clip.
		/// </summary>
		public virtual void Draw(float left,float top,bool contour,RectangleF clipRect)
		{
			Draw(left,top,contour);
			return;
		}

		/// <summary>
		/// Draws an outline at a requested size by swapping that size in, drawing with contour
		/// true, then restoring the old size. For a 100 by 50 element drawn at 20 by 20, Size reads
		/// 20 by 20 during Draw and 100 by 50 afterwards. If Draw throws, the restore step is not
		/// reached.
		/// </summary>
		public virtual void DrawContour(float left,float top,float width,float height)
		{
			SizeF oldSize = Size;
			SetSizeForPurposeDrawContour(new SizeF(width,height));
			Draw(left,top,true);
			SetSizeForPurposeDrawContour(oldSize);
		}

		public virtual SizeF GetDefaultSize()
		{
			return new SizeF(30,30);
		}

		public virtual void CheckMaxSize()
		{
		}

		public virtual void UpdateDefaultOptions()
		{
		}

		/// <summary>
		/// Defaults to the current Size; overrides can report a different area.
		/// </summary>
		public virtual SizeF GetUnScaledInvalidSizeForElement()
		{
			return Size;
		}

		public virtual float GetUnScaledLineWidthForElement()
		{
			return 0;
		}

		protected SizeF m_maxSize = new SizeF(1000,1000);
		public abstract void Draw(float left,float top,bool contour);
		public abstract void SetSizeForPurposeDrawContour(SizeF size);

		public abstract bool Contains(PointF pt);

		/// <summary>
		/// Starts at -1 until AnnotIndex is assigned.
		/// </summary>
		protected int	m_annotIndex = -1;
		protected string m_name = string.Empty;
		protected string m_extName = string.Empty;
		protected string m_scriptOnControlBeforeFormatting = string.Empty;
		protected string m_scriptOnControlOtherChanged = string.Empty; 
		protected bool m_isDefindUserName = false; 

		// default value is true, 
		// we need to clip the drawing for text edit because text is dynamically redraw
		protected bool m_checkClipIntersection = true;
	
	}
}
