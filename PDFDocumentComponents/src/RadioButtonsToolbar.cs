/*
 * Toolbar for several selected radio buttons, adding a group-name combo box plus fill and font
 * colour buttons after the shape toolbar's items. The combo box is bound to a multi-button
 * group-name command this toolbar creates. Update keeps that command pointed at the current
 * presenter and element list. A single shared instance is returned by Instance.
 */
using System;
using System.Collections.Generic;

namespace PDFDocumentComponents
{
    public class RadioButtonsToolbar : ShapesToolbar
    {
        private static RadioButtonsToolbar _instance;
        private RadioButtonsGroupNamesChangedCommand _toolbarRadioButtonsGroupNamesChangedCommand;

        public RadioButtonsToolbar(MainAppPresenter appPresenter)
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
                // Every element is validated first, so one body that is not a radio button throws
                // ArgumentException and the stored list is left unchanged. Null and empty lists
                // pass.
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

        #region Operation

        /// <summary>
        /// The presenter argument matters only on the first call, when the instance is built.
        /// </summary>
        public static UIElementsToolbar Instance(MainAppPresenter appPresenter)
        {
            if (_instance == null)
            {
                _instance = new RadioButtonsToolbar(appPresenter);
            }
            return _instance;
        }

        public override void Update()
        {
            // Returns early while the items are not yet created. The presenter and list are set on
            // the command only after base.Update.
            if (m_items == null) return;
            base.Update();
            setDocPresenter();
            setUIElement();
        }

        #endregion Operation

        #region virtual method

        protected override void createCommand()
        {
            base.createCommand();

            // Backing command for the group-name combo box built in specialCreate.
            _toolbarRadioButtonsGroupNamesChangedCommand = new RadioButtonsGroupNamesChangedCommand();
        }

        protected override System.Windows.Forms.ToolStripItem[] specialCreate()
        {
            // The second separator keeps the colour buttons apart from the combo box.
            return new System.Windows.Forms.ToolStripItem[] 
            {
                createToolStripSeparator(),
                createGroupNameToolStripMenuItem(),
                createToolStripSeparator(),
                createFillColorToolStripButton(),
                createFontColorToolStripButton()
            };
        }

        #endregion virtual method

        #region create detail item

        private MyToolStripComboBox createGroupNameToolStripMenuItem()
        {
            MyToolStripComboBoxForGroupName toolbarGroupName = this.createMyToolStripComboBoxForGroupName(PDFDocumentComponents.Properties.Resource.GROUPNAME, _toolbarRadioButtonsGroupNamesChangedCommand);
            return toolbarGroupName;
        }

        #endregion create detail item

        private void setDocPresenter()
        {
            this._toolbarRadioButtonsGroupNamesChangedCommand.DocumentPresenter = m_docPresenter;
        }

        private void setUIElement()
        {
            this._toolbarRadioButtonsGroupNamesChangedCommand.RadioButtons = m_elements;
        }
    }
}
