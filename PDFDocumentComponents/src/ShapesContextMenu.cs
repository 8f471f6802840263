/*
 * Builds the right-click menu for a multi-element selection in which every Body is a Shape, giving
 * each menu entry its own list-based change command. createCommand makes the six commands, and
 * each create helper binds one of them to a menu item with a label from Resource. Update hands
 * every command the current document presenter and element list, once the base menu has updated.
 * Instance hands out one shared menu, built with the presenter from its first call.
 */
using System;
using System.Collections.Generic;
using PDFDocumentComponents.Properties;

namespace PDFDocumentComponents
{
    public class ShapesContextMenu : UIElementsContextMenu
    {

        #region Fields (7)

        /// <summary>
        /// Shared menu handed out by Instance. It is created on the first request and never reset
        /// anywhere in this class.
        /// </summary>
        private static ShapesContextMenu ms_contextMenu;

        /// <summary>
        /// These commands take a list of elements through their Shapes property. They are assigned
        /// in createCommand, and the item helpers pass them as they stand, so createCommand must
        /// run first.
        /// </summary>
        private ChangeFillColorsCommand m_changeFillColorCommand;
        private ChangeIsFillsCommand m_changeIsFillCommand;
        private ChangeStrokeColorsCommand m_changeStrokeColorCommand;
        private ChangeIsStrokesCommand m_changeIsStrokeCommand;
        private ChangeLineWidthsCommand m_changeLineWidthCommand;
        private ChangeFontColorsCommand m_changeFontColorCommand;

        #endregion Fields

        #region Constructors (1)

        public ShapesContextMenu(MainAppPresenter appPresenter)
            : base(appPresenter)
        {

        }

        #endregion Constructors

        #region Properties (1)

        public override List<UIElement> UIElements
        {
            get
            {
                return base.UIElements;
            }
            set
            {
                // A null list passes, and so does an empty one. Otherwise every entry is checked
                // before the base setter runs, so one bad entry rejects the whole list. For
                // example, with [Shape, non-Shape, Shape] the throw comes at index 1 and nothing
                // is stored.
                if (value != null)
                {
                    for (int i = 0; i < value.Count; i++)
                    {
                        if (!(value[i].Body is Shape))
                        {
                            throw new ArgumentException("not valid type");
                        }
                    }
                }
                base.UIElements = value;
            }
        }

        #endregion Properties

        #region Methods (11)

        // Public Methods (2) 

        public static UIElementsContextMenu Instance(MainAppPresenter appPresenter)
        {
            // Later calls return the same menu and ignore their presenter argument, so the
            // presenter from the first call is the one kept.
            if (ms_contextMenu == null)
            {
                ms_contextMenu = new ShapesContextMenu(appPresenter);
            }
            return ms_contextMenu;
        }

        public override void Update()
        {
            // m_items comes from the base class. While it is null, Update does nothing at all,
            // neither the base update nor the command refresh.
            if (m_items == null)
            {
                return;
            }
            base.Update();
            // Runs after base.Update, so the commands receive m_docPresenter and m_elements as the
            // base leaves them.
            updateCommand();
            updateCommandData();
        }


        // Protected Methods (7) 

        protected override void createCommand()
        {
            base.createCommand();
            m_changeFillColorCommand = new ChangeFillColorsCommand();
            m_changeIsFillCommand = new ChangeIsFillsCommand();
            m_changeStrokeColorCommand = new ChangeStrokeColorsCommand();
            m_changeIsStrokeCommand = new ChangeIsStrokesCommand();
            m_changeLineWidthCommand = new ChangeLineWidthsCommand();
            m_changeFontColorCommand = new ChangeFontColorsCommand();
        }

        protected MyToolStripMenuItem createFillColorToolStripMenuItem()
        {
            MyToolStripMenuItem item
                = createMyToolStripMenuItem(Resource.FILLCOLOR, "fill_color.png", m_changeFillColorCommand);
            return item;
        }

        protected MyToolStripMenuItem createIsFillToolStripMenuItem()
        {
            MyToolStripMenuItem item
                = createMyToolStripMenuItem(Resource.WITHFILL, "fill.png", m_changeIsFillCommand);
            return item;
        }

        protected MyToolStripMenuItem createStrokeColorToolStripMenuItem()
        {
            MyToolStripMenuItem item
                = createMyToolStripMenuItem(Resource.STROKECOLOR, "stroke_color.png", m_changeStrokeColorCommand);
            return item;
        }

        protected MyToolStripMenuItem createIsStrokeToolStripMenuItem()
        {
            MyToolStripMenuItem item
                = createMyToolStripMenuItem(Resource.WITHSTROKE, "stroke.png", m_changeIsStrokeCommand);
            return item;
        }

        protected MyToolStripMenuItem createLineWidthToolStripMenuItem()
        {
            // Line width uses the overload without an image file, unlike the other entries.
            MyToolStripMenuItem item
                = createMyToolStripMenuItem(Resource.LINEWIDTH, m_changeLineWidthCommand);
            return item;
        }

        protected MyToolStripMenuItem createFontColorToolStripMenuItem()
        {
            MyToolStripMenuItem item
                = createMyToolStripMenuItem(Resource.FONTCOLOR, "font_color.png", m_changeFontColorCommand);
            return item;
        }

        // Private Methods (2) 

        private void updateCommand()
        {
            m_changeFillColorCommand.DocumentPresenter = m_docPresenter;
            m_changeIsFillCommand.DocumentPresenter = m_docPresenter;
            m_changeStrokeColorCommand.DocumentPresenter = m_docPresenter;
            m_changeIsStrokeCommand.DocumentPresenter = m_docPresenter;
            m_changeLineWidthCommand.DocumentPresenter = m_docPresenter;
            m_changeFontColorCommand.DocumentPresenter = m_docPresenter;
        }

        private void updateCommandData()
        {
            // All six commands are given the same m_elements list, so each acts on the whole
            // selection.
            m_changeFillColorCommand.Shapes = m_elements;
            m_changeIsFillCommand.Shapes = m_elements;
            m_changeStrokeColorCommand.Shapes = m_elements;
            m_changeIsStrokeCommand.Shapes = m_elements;
            m_changeLineWidthCommand.Shapes = m_elements;
            m_changeFontColorCommand.Shapes = m_elements;
        }

        #endregion Methods
    }
}
