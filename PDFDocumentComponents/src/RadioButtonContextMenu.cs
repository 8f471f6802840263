/*
 * Context menu for a single radio button element. It adds a checked-state item, a group-name item
 * and a colour submenu to the shape menu, each backed by a command object this class owns. Update
 * hands the current document presenter and element to those commands so that choosing an item acts
 * on the element the menu holds. One shared instance is returned by Instance.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

namespace PDFDocumentComponents
{
    public class RadioButtonContextMenu : ShapeContextMenu
    {
        private static RadioButtonContextMenu _instance;
        private ChangeRadioButtonCheckedStateCommand _changeRadioButtonCheckedStateCommand;
        private ChangeRadioButtonGroupNameCommand _changeRadioButtonGroupNameCommand;

        public RadioButtonContextMenu(MainAppPresenter appPresenter) : base(appPresenter)
        {
        }

        public override UIElement UIElement
        {
            get
            {
                return base.UIElement;
            }
            set
            {
                // Null clears the element. Any element whose body is not a radio button is refused
                // with ArgumentException before the base class stores it, so the previous element
                // stays.
                if (value != null && !(value.Body is RadioButtonBase))
                {
                    throw new ArgumentException("not valid type");
                }
                base.UIElement = value;
            }
        }

        /// <summary>
        /// The presenter is used only on the first call. Later calls return the existing menu and
        /// ignore their argument.
        /// </summary>
        public static UIElementContextMenu Instance(MainAppPresenter appPresenter)
        {
            if (_instance == null)
            {
                _instance = new RadioButtonContextMenu(appPresenter);
            }
            return _instance;
        }

        public override void Update()
        {
            // Does nothing until the menu items have been created. After that the base update runs
            // first, then the two commands are given the menu's presenter and element.
            if (m_items == null) return;
            base.Update();
            setDocPresenter();
            setUIElement();
        }

        protected override void createCommand()
        {
            base.createCommand();
            // These two fields are the commands that the check and group-name items are bound to
            // in specialCreate.
            _changeRadioButtonCheckedStateCommand = new ChangeRadioButtonCheckedStateCommand();
            _changeRadioButtonGroupNameCommand = new ChangeRadioButtonGroupNameCommand();
        }

        protected override ToolStripItem[] specialCreate()
        {
            return new ToolStripItem[]
                {
                    createToolStripSeparator(),
                    createIsCheckedMenuItem(),
                    createGroupNameMenuItem(),
                    createColorMenuItem()
                };
        }

        private void setDocPresenter()
        {
            this._changeRadioButtonCheckedStateCommand.DocumentPresenter = m_docPresenter;
            this._changeRadioButtonGroupNameCommand.DocumentPresenter = m_docPresenter;
        }

        private void setUIElement()
        {
            this._changeRadioButtonCheckedStateCommand.RadioButton = m_element;
            this._changeRadioButtonGroupNameCommand.RadioButton = m_element;
        }

        private MyToolStripMenuItem createIsCheckedMenuItem()
        {
            MyToolStripMenuItem groupNameMenu = createMyToolStripMenuItem(Properties.Resource.CHECK, this._changeRadioButtonCheckedStateCommand);
            return groupNameMenu;
        }

        private MyToolStripMenuItem createGroupNameMenuItem()
        {
            MyToolStripMenuItem groupNameMenu = createMyToolStripMenuItem(Properties.Resource.GROUPNAME, this._changeRadioButtonGroupNameCommand);
            return groupNameMenu;
        }

        private MyToolStripMenuItem createColorMenuItem()
        {
            MyToolStripMenuItem colorMenuItem = new MyToolStripMenuItem();
            // The colour submenu holds only fill and font colour, with no stroke colour entry for
            // radio buttons.
            colorMenuItem.DropDownItems.AddRange(new ToolStripItem[]
                        {
                            createFillColorToolStripMenuItem(),
                            createFontColorToolStripMenuItem()
                        });
            colorMenuItem.Text = Properties.Resource.COLOR;

            return colorMenuItem;
        }
    }
}
