/*
 * Toolbar for a single selected radio button. It adds a group-name combo box and fill and font
 * colour buttons to the shape toolbar. The combo box is bound to a group-name change command owned
 * by this toolbar, and Update passes that command the current document presenter and element.
 */
using System;

namespace PDFDocumentComponents
{
    public class RadioButtonToolbar : ShapeToolbar
    {
        private static RadioButtonToolbar _instance;
        private RadioButtonGroupNameChangedCommand _radioButtonGroupNameChangedCommand;

        public RadioButtonToolbar(MainAppPresenter appPresenter)
            : base(appPresenter)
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
                // Null clears the selection. Any other element that is not a radio button throws
                // ArgumentException before the base stores it.
                if (value != null && !(value.Body is RadioButtonBase))
                {
                    throw new ArgumentException("not valid type");
                }
                base.UIElement = value;
            }
        }

        #region Operation

        /// <summary>
        /// Lazily created single instance, and the presenter passed on later calls is ignored.
        /// </summary>
        public static UIElementToolbar Instance(MainAppPresenter appPresenter)
        {
            if (_instance == null)
            {
                _instance = new RadioButtonToolbar(appPresenter);
            }
            return _instance;
        }

        public override void Update()
        {
            // Skipped until the items exist. The command gets the presenter and element only after
            // the base update.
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

            // This is the command the group-name combo box is built around in specialCreate.
            this._radioButtonGroupNameChangedCommand = new RadioButtonGroupNameChangedCommand();
        }

        protected override System.Windows.Forms.ToolStripItem[] specialCreate()
        {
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
            // The group-name control is a combo box tied to the change command rather than a plain
            // menu item.
            MyToolStripComboBoxForGroupName toolbarGroupName = this.createMyToolStripComboBoxForGroupName(PDFDocumentComponents.Properties.Resource.GROUPNAME, _radioButtonGroupNameChangedCommand);
            return toolbarGroupName;
        }

        #endregion create detail item

        private void setDocPresenter()
        {
            this._radioButtonGroupNameChangedCommand.DocumentPresenter = m_docPresenter;
        }

        private void setUIElement()
        {
            this._radioButtonGroupNameChangedCommand.RadioButton = base.m_element;
        }
    }
}
