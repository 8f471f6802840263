/*
 * Base toolbar for a single selected shape. It owns the commands for fill color, fill on/off,
 * stroke color, stroke on/off, line width and font color, and offers protected helpers that turn
 * each command into a toolbar item; subclasses choose which helpers their specialCreate calls. On
 * every Update it first lets UIElementToolbar retarget the element commands, then points all the
 * shape commands at the selected element's Shape body, or at null when nothing is selected. Its
 * own Instance shows only the general buttons, because it does not override specialCreate.
 */
using System;
using System.Windows.Forms;

using PDFDocumentComponents;

namespace PDFMaker
{
	/// <summary>
	/// 图形对像工具条
	/// </summary>
	internal class ShapeToolbar:UIElementToolbar
	{
        //-----------------------------------------------------------------
        // Member Variable
        //-----------------------------------------------------------------

		private static ShapeToolbar m_instance;

        /// <summary>
        /// Built in createCommand and bound to items by the helpers below. setShape retargets these
        /// same instances, so an item made once keeps acting on whatever shape is current.
        /// </summary>
        private ChangeFillColorCommand m_changeFillColorCommand;
        private ChangeIsFillCommand m_changeIsFillCommand;
        private ChangeStrokeColorCommand m_changeStrokeColorCommand;
        private ChangeIsStrokeCommand m_changeIsStrokeCommand;
        private LineWidthChangedCommand m_lineWidthChangedCommand;

        private ChangeFontColorCommand m_changeFontColorCommand;

        //-----------------------------------------------------------------
        // Constructor
        //-----------------------------------------------------------------

		public ShapeToolbar()
			: base()
		{
		}

        //-----------------------------------------------------------------
        // Public Attribute
        //-----------------------------------------------------------------

        public override UIElement UIElement
        {
            set
            {
                // A body that is not a Shape throws ArgumentException and leaves the stored
                // element unchanged; null clears the selection. Subclass setters run their
                // narrower check first and then reach this one.
                if (null != value)
                {
                    if (!(value.Body is PDFDocumentComponents.Shape)) throw (new System.ArgumentException("not valid type"));
                }
                base.UIElement = value;
            }
            get
            {
                return base.UIElement;
            }
        }

        //-----------------------------------------------------------------
        // Public Function
        //-----------------------------------------------------------------

        /// <summary>
        /// 单件模式
        /// </summary>
        public static UIElementToolbar Instance()
        {
            if (null == m_instance)
            {
                m_instance = new ShapeToolbar();
            }
            return m_instance;
        }

        /// <summary>
        /// 更新状态
        /// </summary>
        public override void Update()
        {
            if (null == m_items) return;

            base.Update();
            // Runs after base.Update, so the element and page commands are set before the shape
            // commands. Subclasses add their own step after this one.
            setShape();
        }

        //-----------------------------------------------------------------
        // Protecteted Function
        //-----------------------------------------------------------------

        protected override void createCommand()
        {
            // The element commands have to exist before any item is created. Subclass overrides
            // call this method first and then add their own commands.
            base.createCommand();

            m_changeFillColorCommand = new ChangeFillColorCommand();
            m_changeIsFillCommand = new ChangeIsFillCommand();
            m_changeStrokeColorCommand = new ChangeStrokeColorCommand();
            m_changeIsStrokeCommand = new ChangeIsStrokeCommand();
            m_lineWidthChangedCommand = new LineWidthChangedCommand();

            m_changeFontColorCommand = new ChangeFontColorCommand();
        }

        /// <summary>
        /// Each helper hands a command field to the new item, so createCommand must have run before
        /// any of them is called.
        /// </summary>
        protected MyToolStripButton createFillColorToolStripButton()
        {
            MyToolStripButton button = createMyToolStripButton(PDFMaker.Properties.Resource.FILLCOLOR,
                                                            "fill_color.png", m_changeFillColorCommand);
            return button;
        }

        protected MyToolStripButton createIsFillToolStripButton()
        {
            MyToolStripButton button = createMyToolStripButton(PDFMaker.Properties.Resource.WITHFILL,
                                                            "fill.png", m_changeIsFillCommand);
            return button;
        }

        protected MyToolStripButton createStrokeColorToolStripButton()
        {
            MyToolStripButton button = createMyToolStripButton(PDFMaker.Properties.Resource.STROKECOLOR,
                                                               "stroke_color.png", m_changeStrokeColorCommand);
            return button;
        }

        protected MyToolStripButton createIsStrokeToolStripButton()
        {
            MyToolStripButton button = createMyToolStripButton(PDFMaker.Properties.Resource.WITHSTROKE,
                                                               "stroke.png", m_changeIsStrokeCommand);
            return button;
        }

        protected MyToolStripComboBox createLineWidthToolStripComboBox()
        {
            // Unlike the other helpers, this one builds a combo box for choosing a line width,
            // bound to m_lineWidthChangedCommand.
            MyToolStripComboBoxForLineWidth combo = createMyToolStripComboBoxForLineWidth(PDFMaker.Properties.Resource.LINEWIDTH, m_lineWidthChangedCommand);
            return combo;
        }

        protected MyToolStripButton createFontColorToolStripButton()
        {
            MyToolStripButton button = createMyToolStripButton(PDFMaker.Properties.Resource.FONTCOLOR,
                                                               "font_color.png",
                                                               m_changeFontColorCommand);
            return button;
        }

        //-----------------------------------------------------------------
        // Private Function
        //-----------------------------------------------------------------

        private void setShape()
        {
            Shape shape = null;
            if (null != m_element)
            {
                // For an element set through UIElement, the setter has already checked that the
                // body is a Shape, so this cast does not give null.
                shape = m_element.Body as Shape;
            }
            // All six commands get the same target, including any whose item a subclass never
            // created, so none of them keeps pointing at a previously selected shape.
            m_changeFillColorCommand.Shape = shape;
            m_changeIsFillCommand.Shape = shape;
            m_changeStrokeColorCommand.Shape = shape;
            m_changeIsStrokeCommand.Shape = shape;
            m_lineWidthChangedCommand.Shape = shape;

            m_changeFontColorCommand.Shape = shape;
        }
    }
}
