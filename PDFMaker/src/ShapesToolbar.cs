/*
 * Toolbar for shape elements. It accepts only lists whose bodies are Shape and owns six commands
 * that act on a shared list of those shapes. createCommand extends the base commands with fill,
 * stroke, line-width and font-color commands. Protected factories let subclasses pick which of
 * these buttons appear through specialCreate. Update chains to UIElementsToolbar for page and
 * element wiring, then pushes the current shapes to every command via setShapes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PDFDocumentComponents;

namespace PDFMaker
{
    class ShapesToolbar : UIElementsToolbar
    {
        /// <summary>
        /// Each class in this hierarchy keeps its own m_instance, so ShapesToolbar.Instance() and a
        /// subclass's Instance() return different objects.
        /// </summary>
        static private ShapesToolbar m_instance;

        /// <summary>
        /// Created in createCommand; each one receives the same shapes list in setShapes, and its
        /// toolbar item is bound to it in the factories below.
        /// </summary>
        private ChangeFillColorsCommand m_changeFillColorsCommand;
        private ChangeIsFillsCommand m_changeIsFillsCommand;
        private ChangeStrokeColorsCommand m_changeStrokeColorsCommand;
        private ChangeIsStrokesCommand m_changeIsStrokesCommand;
        private LineWidthsChangedCommand m_lineWidthsChangedCommand;

        private ChangeFontColorsCommand m_changeFontColorsCommand;

        public ShapesToolbar()
            : base()
        {
        }

        override public List<UIElement> UIElements 
        {
            get
            {
                return base.UIElements;
            }

            set
            {
                // Any body that is not a Shape throws ArgumentException before the base setter
                // runs, so m_elements keeps its old value. A null list is accepted.
                if (null != value)
                {
                    for (int i = 0; i < value.Count; i++)
                    {
                        if (!(value[i].Body is Shape))
                            throw new System.ArgumentException("not valid type");
                    }
                }

                base.UIElements = value;
            }
        }

        /// <summary>
        /// Hides the base Instance, so the object returned depends on which class the call names.
        /// </summary>
        static new public UIElementsToolbar Instance()
        {
            if (null == m_instance)
            {
                m_instance = new ShapesToolbar();
            }
            return m_instance;
        }

        override public void Update()
        {
            // Nothing is refreshed until create has filled m_items.
            if (null == m_items)
                return;

            // The page and element commands are updated before the shape commands.
            base.Update();

            this.setShapes();
        }

        override protected void createCommand()
        {
            // The base freeze and ordering commands are created first; the factories and setShapes
            // below dereference the fields set here.
            base.createCommand();

            m_changeFillColorsCommand = new ChangeFillColorsCommand();
            m_changeIsFillsCommand = new ChangeIsFillsCommand();
            m_changeStrokeColorsCommand = new ChangeStrokeColorsCommand();
            m_changeIsStrokesCommand = new ChangeIsStrokesCommand();
            m_lineWidthsChangedCommand = new LineWidthsChangedCommand();
            m_changeFontColorsCommand = new ChangeFontColorsCommand();
        }

        /// <summary>
        /// Each factory reads its command field, so it needs createCommand to have run. Subclasses
        /// choose which of these to include in their specialCreate.
        /// </summary>
        protected MyToolStripButton createFillColorToolStripButton()
        {
          MyToolStripButton button =
            this.createMyToolStripButton(Properties.Resource.FILLCOLOR, "fill_color.png", m_changeFillColorsCommand);
          return button;
        }

        protected MyToolStripButton createIsFillToolStripButton()
        {
          MyToolStripButton button =
            this.createMyToolStripButton(Properties.Resource.WITHFILL, "fill.png", m_changeIsFillsCommand);
          return button;
        }
        
        protected MyToolStripButton createStrokeColorToolStripButton()
        {
          MyToolStripButton button =
            this.createMyToolStripButton(Properties.Resource.STROKECOLOR, "stroke_color.png", m_changeStrokeColorsCommand);
          return button;
        }

        protected MyToolStripButton createIsStrokeToolStripButton()
        {
          MyToolStripButton button =
            this.createMyToolStripButton(Properties.Resource.WITHSTROKE, "stroke.png", m_changeIsStrokesCommand);
          return button;
        }
        
        /// <summary>
        /// The line-width combo uses a dedicated combo type rather than a plain button.
        /// </summary>
        protected MyToolStripComboBox createLineWidthToolStripComboBox()
        {
          MyToolStripComboBoxForLineWidth combo =
              this.createMyToolStripComboBoxForLineWidth(Properties.Resource.LINEWIDTH, m_lineWidthsChangedCommand);
          return combo;
        }

        protected MyToolStripButton createFontColorToolStripButton()
        {
            MyToolStripButton button =
              this.createMyToolStripButton(Properties.Resource.FONTCOLOR, "font_color.png", m_changeFontColorsCommand);
            return button;
        }

        private void setShapes()
        {
            List<Shape> shapes = null;

            // A null or empty selection sends null to every command, not an empty list.
            if (m_elements != null && 0 != m_elements.Count)
            {
                shapes = new List<Shape>(m_elements.Count);
                for (int i = 0; i < m_elements.Count; i++)
                {
                    // Insert at i while filling in order acts as Add. The setter's validation
                    // keeps the as-cast from yielding null.
                    shapes.Insert(i, m_elements[i].Body as Shape);
                }
            }

            // All six commands share one list object, so a change made to it by one command is
            // seen by the others.
            m_changeFillColorsCommand.Shapes = shapes;
            m_changeIsFillsCommand.Shapes = shapes;
            m_changeStrokeColorsCommand.Shapes = shapes;
            m_changeIsStrokesCommand.Shapes = shapes;
            m_lineWidthsChangedCommand.Shapes = shapes;
            m_changeFontColorsCommand.Shapes = shapes;
        }
    }
} 
