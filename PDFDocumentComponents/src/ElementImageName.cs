/*
 * Maps kinds of UI elements to preview image file names and to numbered labels for a list view.
 * There are two ways in. One matches a localized display text against the resource strings. The
 * other matches the runtime type name of an element, taken only from the namespace of
 * UIElementBase. Image and signature share the GraphicsImage type, and the isFiller flag tells
 * them apart. Text blocks are split into edit box and label by IsEditBlock. Groups have their own
 * methods. GetText and GetTextForGroup make a label unique by putting in front of it the smallest
 * number from 1 to 1000 that no existing list-view item uses.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace PDFDocumentComponents
{
    public static class ElementImageName
    {
        #region Class members

        // The preview images
        private static string m_signatureImageName = "signature.png";
        /// <summary>
        /// The signature and image previews both belong to GraphicsImage. Which one is returned
        /// depends on the isFiller flag.
        /// </summary>
        private static string m_imageImageName = "image.png";
        private static string m_labelImageName = "label.png";
        private static string m_textboxImageName = "textbox.png";
        private static string m_checkboxImageName = "checkbox.png";
        private static string m_radiobuttonImageName = "radiobutton.png";
        private static string m_rectangleImageName = "rectangle.png";
        private static string m_ellipseImageName = "ellipse.png";
        private static string m_lineImageName = "line.png";
        private static string m_arrowImageName = "arrow.png";
        private static string m_sizearrowImageName = "size_arrow.png";
        private static string m_polygonImageName = "polygon.png";
        private static string m_freehandlineImageName = "freehand_line.png";
        private static string m_bracketImageName = "brace_left.png";
        private static string m_tableImageName = "table.png";
        private static string m_groupImageName = "group.png";

        // The predefine names for the items in UIElementListView 
        private static string m_signatureText = PDFDocumentComponents.Properties.Resource.SIGNATURE;
        /// <summary>
        /// These resource texts are read once, when the static fields first initialize. Lookups by
        /// name then compare against the strings of the culture in effect at that moment.
        /// </summary>
        private static string m_imageText = PDFDocumentComponents.Properties.Resource.IMAGE;
        private static string m_labelText = PDFDocumentComponents.Properties.Resource.TEXT;
        private static string m_textboxText = PDFDocumentComponents.Properties.Resource.EDITBOX;
        private static string m_checkboxText = PDFDocumentComponents.Properties.Resource.CHECKBOX;
        private static string m_radiobuttonText = PDFDocumentComponents.Properties.Resource.RADIOBUTTON;
        private static string m_rectangleText = PDFDocumentComponents.Properties.Resource.RECTANGLE;
        private static string m_ellipseText = PDFDocumentComponents.Properties.Resource.ELLIPSE;
        private static string m_lineText = PDFDocumentComponents.Properties.Resource.LINE;
        private static string m_arrowText = PDFDocumentComponents.Properties.Resource.ARROW;
        private static string m_sizearrowText = PDFDocumentComponents.Properties.Resource.SIZEARROW;
        private static string m_polygonText = PDFDocumentComponents.Properties.Resource.POLYGON;
        private static string m_freehandlineText = PDFDocumentComponents.Properties.Resource.FREEHANDLINE;
        private static string m_bracketText = PDFDocumentComponents.Properties.Resource.BRACE;
        private static string m_tableText = PDFDocumentComponents.Properties.Resource.SINGLETABLE;
        private static string m_groupText = PDFDocumentComponents.Properties.Resource.GROUPOBJECTS;

        #endregion

        /// <summary>
        /// Gets the image name with the specified name
        /// </summary>
        /// <param name="name"> The name of the UIElement</param>
        /// <param name="isFiller"> True/False</param>
        /// <returns></returns>
        public static string GetImageName(string name, bool isFiller)
        {
            // Matching uses string equality, which is exact and case-sensitive, against the
            // localized texts. isFiller is not used in this overload.
            if (name == m_signatureText)
            {
                return m_signatureImageName;
            }
            if (name == m_imageText)
            {
                return m_imageImageName;
            }
            if (name == m_labelText)
            {
                return m_labelImageName;
            }
            if (name == m_textboxText)
            {
                return m_textboxImageName;
            }
            if (name == m_checkboxText)
            {
                return m_checkboxImageName;
            }
            if (name == m_radiobuttonText)
            {
                return m_radiobuttonImageName;
            }
            if (name == m_rectangleText)
            {
                return m_rectangleImageName;
            }
            if (name == m_ellipseText)
            {
                return m_ellipseImageName;
            }
            if (name == m_lineText)
            {
                return m_lineImageName;
            }
            if (name == m_arrowText)
            {
                return m_arrowImageName;
            }
            if (name == m_sizearrowText)
            {
                return m_sizearrowImageName;
            }
            if (name == m_polygonText)
            {
                return m_polygonImageName;
            }
            if (name == m_freehandlineText)
            {
                return m_freehandlineImageName;
            }
            if (name == m_bracketText)
            {
                return m_bracketImageName;
            }
            if (name == m_tableText)
            {
                return m_tableImageName;
            }
            // Unknown names, null, and the group text all end up here. The group image comes only
            // from GetImageNameForGroup.
            return null;
        }

        /// <summary>
        /// Gets the image name for specified UIElementBase instance
        /// </summary>
        /// <param name="element"> The specified UIElementBase instance</param>
        /// <param name="isFiller">True/False</param>
        /// <returns></returns>
        public static string GetImageName(UIElementBase element, bool isFiller)
        {
            // Only element types from the same namespace as UIElementBase are recognized. A type
            // from any other namespace gives null, even if it derives from a known element.
            if (!typeof(UIElementBase).Namespace.Equals(element.GetType().Namespace))
            {
                return null;
            }
            string name = element.GetType().Name;
            // The comparison is on the exact type name, not on inheritance. A derived type with a
            // different name falls through to null even in this namespace.
            if (typeof(GraphicsImage).Name.Equals(name))
            {
                // isFiller chooses the signature preview over the plain image preview for the same
                // element type.
                if (isFiller)
                {
                    return m_signatureImageName;
                }
                else
                {
                    return m_imageImageName;
                }
            }
            if (typeof(TextBlockWithCarriage).Name.Equals(name))
            {
                TextBlockWithCarriage textblock = element as TextBlockWithCarriage;
                if (textblock == null)
                {
                    return null;
                }
                // Edit blocks show the textbox preview. All other text blocks show the label
                // preview.
                if (textblock.IsEditBlock)
                {
                    return m_textboxImageName;
                }
                return m_labelImageName;
            }
            // The remaining branches each map one type name to one fixed preview.
            if (typeof(GraphicsCheckBox).Name.Equals(name))
            {
                return m_checkboxImageName;
            }
            if (typeof(GraphicsRadioButton).Name.Equals(name))
            {
                return m_radiobuttonImageName;
            }
            if (typeof(GraphicsRectangle).Name.Equals(name))
            {
                return m_rectangleImageName;
            }
            if (typeof(GraphicsEllipse).Name.Equals(name))
            {
                return m_ellipseImageName;
            }
            if (typeof(GraphicsLine).Name.Equals(name))
            {
                return m_lineImageName;
            }
            if (typeof(GraphicsArrow).Name.Equals(name))
            {
                return m_arrowImageName;
            }
            if (typeof(GraphicsSizeArrow).Name.Equals(name))
            {
                return m_sizearrowImageName;
            }
            if (typeof(GraphicsPolygon).Name.Equals(name))
            {
                return m_polygonImageName;
            }
            if (typeof(GraphicsFreehandLine).Name.Equals(name))
            {
                return m_freehandlineImageName;
            }
            if (typeof(GraphicsBrace).Name.Equals(name))
            {
                return m_bracketImageName;
            }
            if (typeof(SingleTable).Name.Equals(name))
            {
                return m_tableImageName;
            }
            // A SingleTable is the last type matched. Anything else in this namespace has no
            // preview.
            return null;
        }

        /// <summary>
        /// Gets the imgeg name for group
        /// </summary>
        /// <returns></returns>
        public static string GetImageNameForGroup()
        {
            // Groups are not element types checked by the lookups above, so their preview is
            // fetched through this method.
            return m_groupImageName;
        }

        /// <summary>
        /// Gets the name of the UIElement
        /// </summary>
        /// <param name="element"></param>
        /// <param name="listViewItemCollection"></param>
        /// <param name="isFiller"></param>
        /// <returns></returns>
        public static string GetText(UIElementBase element, System.Windows.Forms.ListView.ListViewItemCollection listViewItemCollection, bool isFiller)
        {
            // Labels follow the same namespace and exact-type-name rules as the image lookup, and
            // give null for anything they don't recognize.
            if (!typeof(UIElementBase).Namespace.Equals(element.GetType().Namespace))
            {
                return null;
            }
            string name = element.GetType().Name;
            if (typeof(GraphicsImage).Name.Equals(name))
            {
                if (isFiller)
                {
                    return getTextWithIndex(m_signatureText, listViewItemCollection);
                }
                else
                {
                    return getTextWithIndex(m_imageText, listViewItemCollection);
                }
            }
            // A text block is labelled by a short piece of its own content, not by a resource
            // name. The piece still gets a number in front to keep it unique.
            if (typeof(TextBlockWithCarriage).Name.Equals(name))
            {
                TextBlockWithCarriage textblock = element as TextBlockWithCarriage;
                // For example, the text "Hello world" yields "Hello", and the final label could be
                // "1 Hello".
                string firstValidChar = getValidFirstFifteenCharsStr(textblock.Text);
                return getTextWithIndex(firstValidChar, listViewItemCollection);
            }
            if (typeof(GraphicsCheckBox).Name.Equals(name))
            {
                return getTextWithIndex(m_checkboxText, listViewItemCollection);
            }
            if (typeof(GraphicsRadioButton).Name.Equals(name))
            {
                return getTextWithIndex(m_radiobuttonText, listViewItemCollection);
            }
            if (typeof(GraphicsRectangle).Name.Equals(name))
            {
                return getTextWithIndex(m_rectangleText, listViewItemCollection);
            }
            if (typeof(GraphicsEllipse).Name.Equals(name))
            {
                return getTextWithIndex(m_ellipseText, listViewItemCollection);
            }
            if (typeof(GraphicsLine).Name.Equals(name))
            {
                return getTextWithIndex(m_lineText, listViewItemCollection);
            }
            if (typeof(GraphicsArrow).Name.Equals(name))
            {
                return getTextWithIndex(m_arrowText, listViewItemCollection);
            }
            if (typeof(GraphicsSizeArrow).Name.Equals(name))
            {
                return getTextWithIndex(m_sizearrowText, listViewItemCollection);
            }
            if (typeof(GraphicsPolygon).Name.Equals(name))
            {
                return getTextWithIndex(m_polygonText, listViewItemCollection);
            }
            if (typeof(GraphicsFreehandLine).Name.Equals(name))
            {
                return getTextWithIndex(m_freehandlineText, listViewItemCollection);
            }
            if (typeof(GraphicsBrace).Name.Equals(name))
            {
                return getTextWithIndex(m_bracketText, listViewItemCollection);
            }
            if (typeof(SingleTable).Name.Equals(name))
            {
                return getTextWithIndex(m_tableText, listViewItemCollection);
            }
            // No label is produced for unrecognized types, and nothing is added to the list.
            return null;
        }

        /// <summary>
        /// Gets the name of the UIElement for Grup
        /// </summary>
        /// <param name="listViewItemCollection"></param>
        /// <returns></returns>
        public static string GetTextForGroup(System.Windows.Forms.ListView.ListViewItemCollection listViewItemCollection)
        {
            // Group labels are numbered against the same list-view items as element labels. For
            // example, "1 " followed by the group text.
            return getTextWithIndex(m_groupText,listViewItemCollection);
        }

        #region Private Methods
        /// <summary>
        /// Gets the valid first 15 characters
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private static string getValidFirstFifteenCharsStr(string text)
        {
            // The piece is cut at the first space if that space is among the first 15 characters,
            // and otherwise after 15 characters. For example, "Hello world" gives "Hello". A
            // 17-character text with no space gives its first 15 characters. A text that starts
            // with a space gives an empty string. An empty text comes back empty.
            int breakPos = text.IndexOf(" ");
            if(0 <= breakPos && breakPos < 15)
            {
                return text.Substring(0, breakPos);
            }
            if(text.Length > 15)
            {
                return text.Substring(0, 15);
            }
            return text;
        }

        /// <summary>
        /// Gets the text with index.
        /// It will return the text with the minimum indexof [1-1000]
        /// </summary>
        /// <param name="text"></param>
        /// <param name="listViewItemCollection"></param>
        /// <returns></returns>
        private static string getTextWithIndex(string text, System.Windows.Forms.ListView.ListViewItemCollection listViewItemCollection)
        {
            // Tries "1 text", then "2 text", and so on, and returns the first candidate that no
            // item in the collection matches exactly. Numbers that are free are reused. With items
            // "1 Line" and "3 Line", the result is "2 Line". Each candidate is checked against
            // every item.
            StringBuilder builder = new StringBuilder();
            for (int i = 1; i < 1000 + 1; i++)
            {
                builder.Append(i.ToString());
                builder.Append(" ");
                builder.Append(text);
                // With no items in the list there is nothing to clash with, so "1 text" is
                // returned at once.
                if(listViewItemCollection.Count == 0)
                {
                    return builder.ToString();
                }
                bool isSame = false;
                foreach (System.Windows.Forms.ListViewItem item in listViewItemCollection)
                {
                    // A match needs an exact, case-sensitive equality with the item's text, so "1
                    // line" does not block "1 Line".
                    if (item.Text.Equals(builder.ToString()))
                    {
                        isSame = true;
                        break;
                    }
                }
                if (isSame)
                {
                    // The candidate is cleared so that the next number is built from an empty
                    // builder.
                    builder.Remove(0, builder.Length);
                }
                else
                {
                    return builder.ToString();
                }
            }
            // Reached only when all numbers from 1 to 1000 are taken. The builder was cleared in
            // the last pass, so the result is "... text", which is not unique.
            builder.Append("...");
            builder.Append(" ");
            builder.Append(text);
            return builder.ToString();
        }
        #endregion Private Methods
    }
}
