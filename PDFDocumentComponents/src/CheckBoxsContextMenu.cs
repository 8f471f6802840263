/*
 * Context menu for a selection of several elements whose bodies are all CheckBoxBase, built on the
 * multi-shape menu. It adds a separator, a check item bound to a
 * ChangeCheckBoxsCheckedStatesCommand and a Color submenu with stroke and colour entries.
 * createCommand creates that command before specialCreate binds the item to it. Update refreshes
 * the base menu and then passes the current presenter and element list to the command.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;


using PDFDocumentComponents.Properties;

namespace PDFDocumentComponents
{
    public class CheckBoxsContextMenu : ShapesContextMenu
    {
        #region Constructors
        public CheckBoxsContextMenu(MainAppPresenter appPresenter)
            : base(appPresenter)
        {
        }

        #endregion Constructors

        #region Static Methods

        public static UIElementsContextMenu Instance(MainAppPresenter appPresenter)
        {
            // One shared menu is created on the first call; later appPresenter arguments are
            // ignored.
            if (null == s_instence)
                s_instence = new CheckBoxsContextMenu(appPresenter);

            return s_instence;
        }

        #endregion Static Methods

        #region Override Properties

        public override List<UIElement> UIElements
        {
            get
            {
                return base.UIElements;
            }
            set
            {
                // Null and empty lists pass; a single element with another body type rejects the
                // whole list before the base stores any of it, e.g. two check boxes and one text
                // block throw.
                if (null != value)
                {
                    for (int i = 0; i < value.Count; i++)
                    {
                        if (!(value[i].Body is CheckBoxBase)) throw new ArgumentException("not valid type");
                    }
                }
                base.UIElements = value;
            }
        }

        #endregion Override Properties

        #region ContextMenuCommon Methods

        public override void Update()
        {
            // Does nothing before the items are created.
            if (null == m_items) return;
            base.Update();

            updateDocPresenter();
            updateCheckBoxs();
        }

        #endregion ContextMenuCommon Methods

        #region Overrides

        protected override void createCommand()
        {
            // Base commands first, then the multi-element check-state command.
            base.createCommand();

            m_changeCheckBoxCheckedState = new ChangeCheckBoxsCheckedStatesCommand();
        }

        protected override ToolStripItem[] specialCreate()
        {
            // The array order sets the menu order: separator, check item, Color submenu.
            return new ToolStripItem[]
            {
                createToolStripSeparator(),
                createChangeCheckBoxCheckedState(), createMyToolStripMenuItemColor()
            };
        }

        #endregion ContextMenuAnnotation Methods

        #region Help Functions

        void updateDocPresenter()
        {
            m_changeCheckBoxCheckedState.DocumentPresenter = m_docPresenter;
        }

        void updateCheckBoxs()
        {
            // The whole element list goes to the command, which applies the check change across
            // the selection.
            m_changeCheckBoxCheckedState.CheckBoxs = m_elements;
        }

        MyToolStripMenuItem createChangeCheckBoxCheckedState()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(Resource.CHECK, m_changeCheckBoxCheckedState);

            return item;
        }

        MyToolStripMenuItem createMyToolStripMenuItemColor()
        {
            MyToolStripMenuItem item = new MyToolStripMenuItem();
            // Stroke toggle and fill, stroke and font colour entries, all built by base helpers.
            item.DropDownItems.AddRange(new ToolStripItem[]
                {
                    createIsStrokeToolStripMenuItem(),

                    createFillColorToolStripMenuItem(),
                    createStrokeColorToolStripMenuItem(),
                    createFontColorToolStripMenuItem()
                });


            item.Text = Resource.COLOR;

            return item;
        }

        #endregion Help Functions

        /// <summary>
        /// Single shared instance returned by Instance.
        /// </summary>
        static CheckBoxsContextMenu s_instence;

        ChangeCheckBoxsCheckedStatesCommand m_changeCheckBoxCheckedState;
    }
}
