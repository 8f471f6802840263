/*
 * Context menu for a selection of several radio buttons. It extends the multi-shape menu with a
 * group-name item and a colour submenu of fill and font colour. The group-name item drives a
 * command that takes the whole list of selected buttons. Update hands that command the current
 * presenter and element list.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

namespace PDFDocumentComponents
{
    public class RadioButtonsContextMenu : ShapesContextMenu
    {
        private static RadioButtonsContextMenu _instance;
        private ChangeRadioButtonsGroupNamesCommand _changeRadioButtonsGroupNamesCommand;

        public RadioButtonsContextMenu(MainAppPresenter appPresenter)
            : base(appPresenter)
        {
        }

        public override List<UIElement> UIElements
        {
            get
            {
                return base.UIElements;
            }
            set
            {
                // The whole list is checked before anything is stored. A single element that is
                // not a radio button throws ArgumentException and the base keeps its previous
                // list. Null and empty lists are accepted.
                if (value != null)
                {
                    for (int i = 0; i < value.Count; i++)
                    {
                        if (!(value[i].Body is RadioButtonBase))
                        {
                            throw new ArgumentException("not valid type");
                        }
                    }
                }
                base.UIElements = value;
            }
        }

        /// <summary>
        /// One shared menu, and only the first call's presenter is used.
        /// </summary>
        public static UIElementsContextMenu Instance(MainAppPresenter appPresenter)
        {
            if (_instance == null)
            {
                _instance = new RadioButtonsContextMenu(appPresenter);
            }
            return _instance;
        }

        public override void Update()
        {
            // No-op before the items are built. The command receives the presenter and list after
            // the base update has run.
            if (m_items == null) return;
            base.Update();
            setDocPresenter();
            setUIElement();
        }

        protected override void createCommand()
        {
            base.createCommand();
            // Created after the base commands, and createGroupNameMenuItem binds to this field.
            _changeRadioButtonsGroupNamesCommand = new ChangeRadioButtonsGroupNamesCommand();
        }

        protected override ToolStripItem[] specialCreate()
        {
            return new ToolStripItem[]
                {
                    createToolStripSeparator(),
                    createGroupNameMenuItem(),
                    createColorMenuItem()
                };
        }

        private void setDocPresenter()
        {
            this._changeRadioButtonsGroupNamesCommand.DocumentPresenter = m_docPresenter;
        }

        private void setUIElement()
        {
            this._changeRadioButtonsGroupNamesCommand.RadioButtons = m_elements;
        }


        private MyToolStripMenuItem createGroupNameMenuItem()
        {
            MyToolStripMenuItem groupNameMenu = createMyToolStripMenuItem(Properties.Resource.GROUPNAME, this._changeRadioButtonsGroupNamesCommand);
            return groupNameMenu;
        }

        private MyToolStripMenuItem createColorMenuItem()
        {
            MyToolStripMenuItem colorMenuItem = new MyToolStripMenuItem();
            // No stroke colour or line width entries are offered here, unlike the rectangle menus.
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
