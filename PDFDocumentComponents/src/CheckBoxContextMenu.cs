/*
 * Context menu for a single element whose body is a CheckBoxBase, built on the shape menu. After a
 * separator it adds a check item bound to a ChangeCheckBoxCheckedStateCommand and a Color submenu
 * with a stroke toggle and fill, stroke and font colour entries. createCommand has to run before
 * specialCreate, because the check item is bound to the command that createCommand makes. Update
 * refreshes the base menu and then hands the current presenter and element to that command.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using PDFDocumentComponents.Properties;

namespace PDFDocumentComponents
{
    public class CheckBoxContextMenu : ShapeContextMenu
    {
        #region Constructors
        public CheckBoxContextMenu(MainAppPresenter appPresenter)
            : base(appPresenter)
        {
        }

        #endregion Constructors

        #region Static Methods

        public static UIElementContextMenu Instance(MainAppPresenter appPresenter)
        {
            // One shared menu is created on the first call; appPresenter is ignored on later
            // calls.
            if (null == s_instence)
                s_instence = new CheckBoxContextMenu(appPresenter);

            return s_instence;
        }

        #endregion Static Methods

        #region Override Properties

        public override UIElement UIElement
        {
            get
            {
                return base.UIElement;
            }
            set
            {
                // Null is accepted; any other body type is rejected before the base stores it.
                if (null != value && !(value.Body is CheckBoxBase)) throw new ArgumentException("not valid type");
                base.UIElement = value;
            }
        }

        #endregion Override Properties

        #region ContextMenuCommon Methods

        public override void Update()
        {
            // Until the items exist, Update does nothing, so the command is not touched.
            if (null == m_items) return;
            base.Update();

            // Runs after base.Update, passing the presenter and element that the base menu holds.
            updateDocPresenter();
            updateCheckBox();
        }

        #endregion ContextMenuCommon Methods

        #region Infrostructures

        protected override void createCommand()
        {
            // Base commands are created first, then the check-state command used by the special
            // items.
            base.createCommand();

            m_changeCheckBoxCheckedState = new ChangeCheckBoxCheckedStateCommand();
        }

        protected override ToolStripItem[] specialCreate()
        {
            // The array order sets the menu order: separator, check item, then the Color submenu.
            return new ToolStripItem[] {
                createToolStripSeparator(),
                createChangeCheckBoxCheckedState(), createMyToolStripMenuItemColor()
            };
        }

        #endregion Infrostructures

        #region Help Functions

        void updateDocPresenter()
        {
            m_changeCheckBoxCheckedState.DocumentPresenter = m_docPresenter;
        }

        void updateCheckBox()
        {
            m_changeCheckBoxCheckedState.CheckBox = m_element;
        }

        MyToolStripMenuItem createChangeCheckBoxCheckedState()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(Resource.CHECK, m_changeCheckBoxCheckedState);

            return item;
        }

        MyToolStripMenuItem createMyToolStripMenuItemColor()
        {
            MyToolStripMenuItem item = new MyToolStripMenuItem();
            // The submenu entries come from base helpers, so they share the shape menu's colour
            // and stroke behaviour.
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
        #region Field

        static CheckBoxContextMenu s_instence;
        ChangeCheckBoxCheckedStateCommand m_changeCheckBoxCheckedState;

        #endregion Field
    }
}
