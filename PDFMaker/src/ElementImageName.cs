/*
 * Maps drawing elements to icon file names and to unique captions for a WinForms ListView. An
 * element is recognised either by its localized display name from the resources or by the exact
 * simple name of its runtime type, checked against each known element class in turn. An unknown
 * name or type gives null. Captions come from createText, which adds a number and picks the first
 * one no item in the given ListView collection already uses. Groups have their own fixed icon and
 * caption.
 */
using System;
using System.Collections.Generic;
using System.Text;
using PDFDocumentComponents;
using System.Windows.Forms;

namespace PDFMaker
{
    internal static class ElementImageName
    {
        /// <summary>
        /// File names of the icons returned by the GetImageName overloads and by
        /// GetImageNameForGroup.
        /// </summary>
        static string m_imageImageName = "image.png";
        static string m_textImageName = "label.png";
        static string m_editBoxImageName = "textbox.png";
        static string m_checkboxImageName = "checkbox.png";
        static string m_radioButtonImageName = "radiobutton.png";
        static string m_rectangleImageName = "rectangle.png";
        static string m_ellipseImageName = "ellipse.png";
        static string m_lineImageName = "line.png";
        static string m_arrowImageName = "arrow.png";
        static string m_sizeArrowImageName = "size_arrow.png";
        static string m_polygonImageName = "polygon.png";
        static string m_freehandLineImageName = "freehand_line.png";
        static string m_braceImageName = "brace_left.png";
        static string m_singleTableImageName = "table.png";
        static string m_groupImageName = "group.png";
        
        /// <summary>
        /// Localized display names are read from the resources when the class is initialized.
        /// GetImageName(string) compares names against them, and GetText uses them as the base of a
        /// caption.
        /// </summary>
        static string m_imageText = PDFMaker.Properties.Resource.IMAGE;
        static string m_textText = PDFMaker.Properties.Resource.TEXT;
        static string m_editBoxText = PDFMaker.Properties.Resource.EDITBOX;
        static string m_checkboxText = PDFMaker.Properties.Resource.CHECKBOX;
        static string m_radioButtonText = PDFMaker.Properties.Resource.RADIOBUTTON;
        static string m_rectangleText = PDFMaker.Properties.Resource.RECTANGLE;
        static string m_ellipseText = PDFMaker.Properties.Resource.ELLIPSE;
        static string m_lineText = PDFMaker.Properties.Resource.LINE;
        static string m_arrowText = PDFMaker.Properties.Resource.ARROW;
        static string m_sizeArrowText = PDFMaker.Properties.Resource.SIZEARROW;
        static string m_polygonText = PDFMaker.Properties.Resource.POLYGON;
        static string m_freehandLineText = PDFMaker.Properties.Resource.FREEHANDLINE;
        static string m_braceText = PDFMaker.Properties.Resource.BRACE;
        static string m_singleTableText = PDFMaker.Properties.Resource.SINGLETABLE;
        
        static string m_groupText = PDFMaker.Properties.Resource.GROUPOBJECTS;

        /// <summary>
        /// Finds the icon for a localized display name by ordinal equality against each resource
        /// text in turn. If two resource texts are equal, the earlier branch wins. The group
        /// caption has no branch here, so it returns null like any other unmatched name.
        /// </summary>
        public static String GetImageName(string name)
        {
            if (name == m_imageText)
            {
                return m_imageImageName;
            }
            else if (name == m_textText)
            {
                return m_textImageName;
            }
            else if (name == m_editBoxText)
            {
                return m_editBoxImageName;
            }
            else if (name == m_checkboxText)
            {
                return m_checkboxImageName;
            }
            else if (name == m_radioButtonText)
            {
                return m_radioButtonImageName;
            }
            else if (name == m_rectangleText)
            {
                return m_rectangleImageName;
            }
            else if (name == m_ellipseText)
            {
                return m_ellipseImageName;
            }
            else if (name == m_lineText)
            {
                return m_lineImageName;
            }
            else if (name == m_arrowText)
            {
                return m_arrowImageName;
            }
            else if (name == m_sizeArrowText)
            {
                return m_sizeArrowImageName;
            }
            else if (name == m_polygonText)
            {
                return m_polygonImageName;
            }
            else if (name == m_freehandLineText)
            {
                return m_freehandLineImageName;
            }
            else if (name == m_braceText)
            {
                return m_braceImageName;
            }
            else if (name == m_singleTableText)
            {
                return m_singleTableImageName;
            }

            return null;
        }

        public static String GetImageName(UIElementBase element)
        {
            // Only types declared in the same namespace as UIElementBase are considered. Any other
            // type, including a subclass declared in another namespace, returns null.
            if (!typeof(UIElementBase).Namespace.Equals(element.GetType().Namespace))
                return null;
            // Matching uses the simple type name, so the runtime type must be exactly one of the
            // listed classes. A subclass with its own name falls through to null.
            string name = element.GetType().Name;

            if (typeof(GraphicsImage).Name.Equals(name))
            {
                return m_imageImageName;
            }
            else if (typeof(TextBlockWithCarriage).Name.Equals(name))
            {
                // Edit boxes and labels share one class, so IsEditBlock decides between the edit
                // box icon and the label icon.
                TextBlockWithCarriage textBlock = element as TextBlockWithCarriage;
                if (null == textBlock)
                    return null;

                if (textBlock.IsEditBlock)
                {
                    return m_editBoxImageName;
                }
                else
                {
                    return m_textImageName;
                }
            }
            else if (typeof(GraphicsCheckBox).Name.Equals(name))
            {
                return m_checkboxImageName;
            }
            else if (typeof(GraphicsRadioButton).Name.Equals(name))
            {
                return m_radioButtonImageName;
            }
            else if (typeof(GraphicsRectangle).Name.Equals(name))
            {
                return m_rectangleImageName;
            }
            else if (typeof(GraphicsEllipse).Name.Equals(name))
            {
                return m_ellipseImageName;
            }
            else if (typeof(GraphicsLine).Name.Equals(name))
            {
                return m_lineImageName;
            }
            else if (typeof(GraphicsArrow).Name.Equals(name))
            {
                return m_arrowImageName;
            }
            else if (typeof(GraphicsSizeArrow).Name.Equals(name))
            {
                return m_sizeArrowImageName;
            }
            else if (typeof(GraphicsPolygon).Name.Equals(name))
            {
                return m_polygonImageName;
            }
            else if (typeof(GraphicsFreehandLine).Name.Equals(name))
            {
                return m_freehandLineImageName;
            }
            else if (typeof(GraphicsBrace).Name.Equals(name))
            {
                return m_braceImageName;
            }
            else if (typeof(SingleTable).Name.Equals(name))
            {
                return m_singleTableImageName;
            }

            return null;
        }

        /// <summary>
        /// Groups are not matched by type. Callers get the group's icon and caption through this
        /// method and GetTextForGroup.
        /// </summary>
        public static String GetImageNameForGroup()
        {
            return m_groupImageName;
        }

        /// <summary>
        /// Builds the list caption for an element with the same namespace and type-name matching as
        /// GetImageName. Text blocks, editable or not, are captioned from the start of their own
        /// text rather than from a fixed localized name.
        /// </summary>
        public static String GetText(UIElementBase element, ListView.ListViewItemCollection listViewItemCollection)
        {
            if (!typeof(UIElementBase).Namespace.Equals(element.GetType().Namespace))
                return null;
            string name = element.GetType().Name;

            if (typeof(GraphicsImage).Name.Equals(name))
            {
                return createText(m_imageText, listViewItemCollection);
            }
            else if (typeof(TextBlockWithCarriage).Name.Equals(name))
            {
                TextBlockWithCarriage textBlock = element as TextBlockWithCarriage;
                // Example: the text "Total amount due" gives the label "Total", so the caption is
                // "1 Total" if no item already uses it.
                string label = extractLabelPart(textBlock.Text);   

                return createText(label, listViewItemCollection);
            }
            else if (typeof(GraphicsCheckBox).Name.Equals(name))
            {
                return createText(m_checkboxText, listViewItemCollection);
            }
            else if (typeof(GraphicsRadioButton).Name.Equals(name))
            {
                return createText(m_radioButtonText, listViewItemCollection);
            }
            else if (typeof(GraphicsRectangle).Name.Equals(name))
            {
                return createText(m_rectangleText, listViewItemCollection);
            }
            else if (typeof(GraphicsEllipse).Name.Equals(name))
            {
                return createText(m_ellipseText, listViewItemCollection);
            }
            else if (typeof(GraphicsLine).Name.Equals(name))
            {
                return createText(m_lineText, listViewItemCollection);
            }
            else if (typeof(GraphicsArrow).Name.Equals(name))
            {
                return createText(m_arrowText, listViewItemCollection);
            }
            else if (typeof(GraphicsSizeArrow).Name.Equals(name))
            {
                return createText(m_sizeArrowText, listViewItemCollection);
            }
            else if (typeof(GraphicsPolygon).Name.Equals(name))
            {
                return createText(m_polygonText, listViewItemCollection);
            }
            else if (typeof(GraphicsFreehandLine).Name.Equals(name))
            {
                return createText(m_freehandLineText, listViewItemCollection);
            }
            else if (typeof(GraphicsBrace).Name.Equals(name))
            {
                return createText(m_braceText, listViewItemCollection);
            }
            else if (typeof(SingleTable).Name.Equals(name))
            {
                return createText(m_singleTableText, listViewItemCollection);
            }

            return null;
        }

        public static String GetTextForGroup(ListView.ListViewItemCollection listViewItemCollection)
        {
            return createText(m_groupText, listViewItemCollection);
        }

        /// <summary>
        /// Returns the text up to its first space when that space lies within the first 15
        /// characters; otherwise it returns at most the first 15 characters. Examples: "Hello
        /// world" has its space at 5 and gives "Hello". A 20-character text whose first space is at
        /// 16 gives its first 15 characters. "Short" is returned whole.
        /// </summary>
        private static string extractLabelPart(string text)
        {
            int index = text.IndexOf(" ");
            
            if (0 <= index && index < 15)
            {
                return text.Substring(0, index);
            }
            else
            {
                // A space at exactly index 15 also ends up here, and cutting at 15 gives the same
                // result.
                if (text.Length > 15)
                {
                    return text.Substring(0, 15);
                }
                else
                {
                    return text;
                }
            }
        }

        /// <summary>
        /// Tries the candidates "1 text", "2 text" and so on up to "1000 text", and returns the
        /// first whose exact text matches no item in the collection. Example: with items "1 Line"
        /// and "2 Line", the third try returns "3 Line". Each try scans the whole collection.
        /// </summary>
        private static string createText(string text, ListView.ListViewItemCollection listViewItemCollection)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 1; i < 1001; i++ )
            {
                sb.Append(i.ToString());
                sb.Append(" ");
                sb.Append(text); 
                
                // An empty collection cannot clash, so the first candidate is returned at once.
                if (0 == listViewItemCollection.Count)
                    return sb.ToString();

                bool notDone = false;
                foreach (ListViewItem item in listViewItemCollection)
                {
                    if (item.Text.Equals(sb.ToString()))
                    {
                        notDone = true;
                        break;
                    }
                }
                
                if (notDone)
                {
                    // The builder is cleared because the next candidate is appended to it from the
                    // start.
                    sb.Remove(0, sb.Length);
                    continue;
                }
                else
                {
                    return sb.ToString();
                }
            }
            
            // Reached only when all 1000 numbered captions are taken. The result is then "...
            // text", which is not checked against the collection.
            sb.Append("...");
            sb.Append(" ");
            sb.Append(text);
            return sb.ToString();
        }
    }
}
