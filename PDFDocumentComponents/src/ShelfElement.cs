/*
 * Holds one shelf entry together with its label text and image key. The entry is either a single
 * UIElement or a list of them. It is read and written as XML through IXmlSerializable.
 * Constructors and setters reject null and empty values, and IsSingle records which form is in
 * use. WriteXml emits Version, IsSingle, the element data, Text and ImageKey in that order.
 * ReadXml expects the same order and throws ArgumentException when a required element is missing.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace PDFDocumentComponents
{
    public class ShelfElement : IXmlSerializable
    {
        UIElement m_element;
        List<UIElement> m_elements;
        /// <summary>
        /// After setter use both m_element and m_elements can be set; only this flag decides which
        /// one is written.
        /// </summary>
        bool m_isSingle;
        string m_text;
        string m_imageKey;

        /// <summary>
        /// Single-element form; every argument is required, and empty strings count as missing.
        /// </summary>
        public ShelfElement(UIElement element, string text, string imageKey)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            if (string.IsNullOrEmpty(text))
            {
                throw new ArgumentNullException("text");
            }
            if (string.IsNullOrEmpty(imageKey))
            {
                throw new ArgumentNullException("imageKey");
            }
            m_element = element;
            m_isSingle = true;
            m_text = text;
            m_imageKey = imageKey;
        }

        /// <summary>
        /// Group form; an empty list is rejected along with null.
        /// </summary>
        public ShelfElement(List<UIElement> elements, string text, string imageKey)
        {
            if (elements == null || elements.Count == 0)
            {
                throw new ArgumentNullException("elements");
            }
            if (string.IsNullOrEmpty(text))
            {
                throw new ArgumentNullException("text");
            }
            if (string.IsNullOrEmpty(imageKey))
            {
                throw new ArgumentNullException("imageKey");
            }
            m_elements = elements;
            m_isSingle = false;
            m_text = text;
            m_imageKey = imageKey;
        }

        /// <summary>
        /// Leaves all fields unset; ReadXml fills them through the validating setters.
        /// </summary>
        protected ShelfElement()
        {
        }

        /// <summary>
        /// Writes only the inner content. IsSingle is written as 1 or 0 and decides which element
        /// layout follows.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteElementString("Version", DocumentBase.Version.ToString());
            string value = m_isSingle ? "1" : "0";
            writer.WriteElementString("IsSingle", value);
            if (m_isSingle)
            {
                WriteElement(writer);
            }
            else
            {
                WriteElements(writer);
            }
            writer.WriteElementString("Text", Text);
            writer.WriteElementString("ImageKey", ImageKey);
        }

        /// <summary>
        /// Consumes the whole ShelfElement element, start and end tags included. Versions above 4
        /// carry IsSingle; version 4 and below always hold a single element. Example: Version 3
        /// goes straight to ReadElement without looking for IsSingle.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            reader.ReadStartElement(typeof(ShelfElement).Name);
            if (!reader.IsStartElement("Version"))
            {
                throw new ArgumentException("Version");
            }
            // Each entry read overwrites the static version value on DocumentBase.
            DocumentBase.CurrentVersion = reader.ReadElementContentAsInt();
            if (DocumentBase.CurrentVersion > 4)
            {
                if (!reader.IsStartElement("IsSingle"))
                {
                    throw new ArgumentException("IsSingle");
                }
                // Reads the 1 or 0 written by WriteXml as a boolean.
                bool flag = reader.ReadElementContentAsBoolean();
                if (flag)
                {
                    ReadElement(reader);
                }
                else
                {
                    ReadElements(reader);
                }
            }
            else
            {
                ReadElement(reader);
            }
            if (!reader.IsStartElement("Text"))
            {
                throw new ArgumentException("Text");
            }
            Text = reader.ReadElementContentAsString();
            if (!reader.IsStartElement("ImageKey"))
            {
                throw new ArgumentException("ImageKey");
            }
            ImageKey = reader.ReadElementContentAsString();
            reader.ReadEndElement();
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public UIElement Element
        {
            get
            {
                return m_element;
            }
            // Switches to single form; the group list is left as it was.
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("Element");
                }
                m_element = value;
                m_isSingle = true;
            }
        }
        public List<UIElement> Elements
        {
            get
            {
                return m_elements;
            }
            set
            {
                if (value == null || value.Count == 0)
                {
                    throw new ArgumentNullException("Elements");
                }
                // Switches to group form; the single element is left as it was.
                m_elements = value;
                m_isSingle = false;
            }
        }
        public bool IsSingle
        {
            get
            {
                return m_isSingle;
            }
        }
        public string Text
        {
            get
            {
                return m_text;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    throw new ArgumentNullException("Text");
                }
                m_text = value;
            }
        }
        public string ImageKey
        {
            get
            {
                return m_imageKey;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    throw new ArgumentNullException("ImageKey");
                }
                m_imageKey = value;
            }
        }

        private void WriteElement(XmlWriter writer)
        {
            writer.WriteStartElement("Element");
            // The serialized UIElement is wrapped in an Element tag, which ReadElement expects.
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(UIElement));
            xmlSerializer.Serialize(writer, Element);
            writer.WriteEndElement();
        }

        private void WriteElements(XmlWriter writer)
        {
            // The count is written before the list so ReadElements knows how many serialized
            // elements to read.
            writer.WriteElementString("ElementsCount", Elements.Count.ToString());
            writer.WriteStartElement("Elements");
            for (int i = 0; i < Elements.Count; i++)
            {
                UIElement o = Elements[i];
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(UIElement));
                xmlSerializer.Serialize(writer, o);
            }
            writer.WriteEndElement();
        }

        private void ReadElement(XmlReader reader)
        {
            if (!reader.IsStartElement("Element"))
            {
                throw new ArgumentException("Element");
            }
            reader.ReadStartElement();
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(UIElement));
            // A null result is rejected by the Element setter.
            Element = (UIElement)xmlSerializer.Deserialize(reader);
            reader.ReadEndElement();
        }

        private void ReadElements(XmlReader reader)
        {
            if (!reader.IsStartElement("ElementsCount"))
            {
                throw new ArgumentException("ElementsCount");
            }
            int num = reader.ReadElementContentAsInt();
            if (!reader.IsStartElement("Elements"))
            {
                throw new ArgumentException("Elements");
            }
            reader.ReadStartElement();
            List<UIElement> list = new List<UIElement>(num);
            for (int i = 0; i < num; i++)
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(UIElement));
                UIElement uIElement = (UIElement)xmlSerializer.Deserialize(reader);
                // Each list member must deserialize to a non-null element, or reading stops with
                // ArgumentException.
                if (uIElement == null)
                {
                    throw new ArgumentException("element");
                }
                list.Add(uIElement);
            }
            Elements = list;
            if (num != 0)
            {
                reader.ReadEndElement();
            }
        }
    }
}
