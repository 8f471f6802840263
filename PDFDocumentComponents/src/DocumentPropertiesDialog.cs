/*
 * Lets a caller edit a PDFPropertiesStruct through a three-tab dialog: description text, passwords
 * with permission levels, and viewer preferences. The caller sets PDFProperties and Version, then
 * shows the form. On Load, InitializeLocalization runs first and sets the captions and fills every
 * combo box, with item counts that depend on Version. InitializeProperties then copies the stored
 * values into the controls; this order matters, because SelectedIndex can only point at items that
 * already exist. Password edits turn the security combo boxes on or off, and closing with OK
 * writes all control values back into _pdfProperties for the caller to read.
 */
using System;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Dialog для свойств документа.
    /// </summary>
    public partial class DocumentPropertiesDialog : Form
    {
        #region Конструктор

        /// <summary>
        /// Создать объект DocumentPropertiesDialog.
        /// </summary>
        public DocumentPropertiesDialog()
        {
            // Builds the controls with their English designer text. The localized captions and all
            // combo box items are added later, in OnLoad.
            InitializeComponent();
        }
        #endregion

        #region Свойства

        /// <summary>
        /// Свойства PDF.
        /// </summary>
        public PDFPropertiesStruct PDFProperties
        {
            // Read by OnLoad and written back in OnFormClosing, so set it before showing the
            // dialog and read it after an OK result.
            get { return _pdfProperties; }
            set { _pdfProperties = value; }
        }

        /// <summary>
        /// Версия PDF.
        /// </summary>
        public int Version
        {
            // A value of zero limits the encryption list to one item and the page mode list to
            // four. Any positive value adds the 128-bit encryption entry and two more page modes.
            get { return _version; }
            set { _version = value; }
        }
        #endregion

        #region Методы

        /// <summary>
        /// Запуск диалова.
        /// </summary>
        private void OnLoad(object sender, EventArgs e)
        {
            // локализация контролов
            InitializeLocalization();

            // установка начальный значений свойств
            InitializeProperties();
        }

        /// <summary>
        /// Закрытие формы.
        /// </summary>
        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            // Only the OK button commits changes. Cancel, Esc (the form's CancelButton) or the
            // window's close box leave _pdfProperties as it was loaded.
            if (DialogResult.OK != this.DialogResult) return;

            // описание файла
            _pdfProperties.Title = titleTextBox.Text;
            _pdfProperties.Author = authorTextBox.Text;
            _pdfProperties.Subject = subjectTextBox.Text;
            _pdfProperties.Keywords = keywordsTextBox.Text;

            // закрытие доступа
            if (confirmUserPasswordTextBox.Text == userPasswordTextBox.Text)
                _pdfProperties.UserPassword = userPasswordTextBox.Text;
            // The user password above and the owner password here are stored only when the
            // confirmation matches. For example, typing "abc" and confirming "abd" keeps the
            // previously loaded owner password.
            if (confirmOwnerPasswordTextBox.Text == ownerPasswordTextBox.Text)
                _pdfProperties.OwnerPassword = ownerPasswordTextBox.Text;
            // The selected index is stored as is, so it matches the order in which
            // InitializeLocalization added the items. For example, 0 is the 40-bit RC4 entry.
            // These values are saved even while the combo boxes are disabled.
            _pdfProperties.DocumentEncryption = comboBoxEncryptionLevel.SelectedIndex;
            _pdfProperties.ChangingDocument = comboBoxAllowChangeDocument.SelectedIndex;
            _pdfProperties.ContentCopying = comboBoxCopyContent.SelectedIndex;
            _pdfProperties.Printing = comboBoxPrintDocument.SelectedIndex;

            // параметры просмотра
            _pdfProperties.PageLayout = comboBoxPageLayout.SelectedIndex;
            // With Version above zero the page mode can be 0 to 5; with Version zero it is 0 to 3.
            _pdfProperties.PageMode = comboBoxPageMode.SelectedIndex;
            _pdfProperties.CenterWindow = this.checkBoxCenterWindow.Checked;
            _pdfProperties.FitWindow = this.checkBoxFitWindow.Checked;
            _pdfProperties.HideViewerMenuBar = this.checkBoxHideViewerMenuBar.Checked;
            _pdfProperties.HideViewerToolBar = this.checkBoxHideViewerToolBar.Checked;
            _pdfProperties.HideViewerUI = this.checkBoxHideViewerUI.Checked;
        }


        /// <summary>
        /// Проверка на совпадение пароля пользователя и владельца.
        /// </summary>
        private void OnPasswordTextChanged(object sender, EventArgs e)
        {
            // при вводе одинаковых паролей активируется контролы свойств документа
            if ((userPasswordTextBox.TextLength > 0 &&
                confirmUserPasswordTextBox.Text == userPasswordTextBox.Text) ||
                (ownerPasswordTextBox.TextLength > 0 &&
                confirmOwnerPasswordTextBox.Text == ownerPasswordTextBox.Text))
            {
                // One matching non-empty pair is enough. For example, user "a" confirmed as "a"
                // with an empty owner password still enables the permission controls.
                ActivateDocPropertiesControls(true);
            }
            else // при вводе разных паролей контролы неактивны
            {
                // This covers both passwords being empty or neither matching. The combo boxes keep
                // their current selection and are only disabled.
                ActivateDocPropertiesControls(false);
            }
        }

        /// <summary>
        /// Активация контролов свойств документа.
        /// </summary>
        /// <param name="enable">true - активирует контролы, false - делает контролы неактивными</param>
        private void ActivateDocPropertiesControls(bool enable)
        {
            // Only the four security combo boxes are toggled. The password text boxes stay
            // editable at all times.
            comboBoxEncryptionLevel.Enabled = enable;
            comboBoxAllowChangeDocument.Enabled = enable;
            comboBoxCopyContent.Enabled = enable;
            comboBoxPrintDocument.Enabled = enable;
        }

        /// <summary>
        /// Установка начальных значений установок документа.
        /// </summary>
        private void InitializeProperties()
        {
            // описание файла
            authorTextBox.Text = _pdfProperties.Author;
            // A null field here leaves the text box empty, because TextBox.Text treats null as an
            // empty string.
            subjectTextBox.Text = _pdfProperties.Subject;
            titleTextBox.Text = _pdfProperties.Title;
            keywordsTextBox.Text = _pdfProperties.Keywords;

            // выбор уровня защиты и выбор Page mode доступен только для версии 1.4 и выше
            if (_version == 0)
            {
                // With Version zero only the 40-bit entry exists, so encryption is forced to index
                // 0. Page modes above 3 are reset to 0 because only four items were added. Without
                // this, setting SelectedIndex below would throw ArgumentOutOfRangeException.
                _pdfProperties.DocumentEncryption = 0;
                if (_pdfProperties.PageMode > 3)
                {
                    _pdfProperties.PageMode = 0;
                }
            }

            // установка паролей
            userPasswordTextBox.Text = _pdfProperties.UserPassword;
            // Filling each confirmation with the same value makes the pairs start out matching.
            // Each text change raises OnPasswordTextChanged, so a loaded non-empty password
            // enables the permission controls right away.
            confirmUserPasswordTextBox.Text = _pdfProperties.UserPassword;
            ownerPasswordTextBox.Text = _pdfProperties.OwnerPassword;
            confirmOwnerPasswordTextBox.Text = _pdfProperties.OwnerPassword;

            // установка фильтра защиты
            comboBoxEncryptionLevel.SelectedIndex = _pdfProperties.DocumentEncryption;

            // запрет изменения 
            comboBoxAllowChangeDocument.SelectedIndex = _pdfProperties.ChangingDocument;

            // запрет на копирование текста
            comboBoxCopyContent.SelectedIndex = _pdfProperties.ContentCopying;

            // запрет на печать
            comboBoxPrintDocument.SelectedIndex = _pdfProperties.Printing;
            
            // заполнение параметров просмотра
            comboBoxPageLayout.SelectedIndex = _pdfProperties.PageLayout;
            // Like the assignments above, each stored index must lie within the item count added
            // in InitializeLocalization: change 0–4, copy 0–2, print 0–2, layout 0–3.
            comboBoxPageMode.SelectedIndex = _pdfProperties.PageMode;

            // The check boxes take the stored flags directly; they need no range checks.
            checkBoxCenterWindow.Checked = _pdfProperties.CenterWindow;
            checkBoxFitWindow.Checked = _pdfProperties.FitWindow;
            checkBoxHideViewerMenuBar.Checked = _pdfProperties.HideViewerMenuBar;
            checkBoxHideViewerToolBar.Checked = _pdfProperties.HideViewerToolBar;
            checkBoxHideViewerUI.Checked = _pdfProperties.HideViewerUI;
        }

        /// <summary>
        /// Локализация контролов.
        /// </summary>
        private void InitializeLocalization()
        {
            // Replaces the designer's English captions with strings from the project's resource
            // class.
            this.Text = PDFDocumentComponents.Properties.Resource.DOCPROPERTIES;
            okButton.Text = PDFDocumentComponents.Properties.Resource.OK;
            cancelButton.Text = PDFDocumentComponents.Properties.Resource.CANCEL;

            authorLabel.Text =PDFDocumentComponents.Properties.Resource.AUTHOR;
            subjectLabel.Text = PDFDocumentComponents.Properties.Resource.SUBJECT;
            titleLabel.Text = PDFDocumentComponents.Properties.Resource.TITLE;
            keywordsLabel.Text = PDFDocumentComponents.Properties.Resource.KEYWORDS;

            securityTabPage.Text = PDFDocumentComponents.Properties.Resource.SECURITY;
            descriptionTabPage.Text = PDFDocumentComponents.Properties.Resource.DESCRIPTION;

            userPasswordLabel.Text = PDFDocumentComponents.Properties.Resource.USERPASSWORD;
            confirmUserPasswordLabel.Text = PDFDocumentComponents.Properties.Resource.CONFIRMUSERPASSWORD;
            ownerPasswordLabel.Text = PDFDocumentComponents.Properties.Resource.OWNERPASSWORD;
            confirmOwnerPasswordLabel.Text = PDFDocumentComponents.Properties.Resource.CONFIRMOWNERPASSWORD;
            
            allowChangeDocumentLabel.Text = PDFDocumentComponents.Properties.Resource.ALLOWCHANGEDOCUMENT;
            allowCopyContentLabel.Text = PDFDocumentComponents.Properties.Resource.ALLOWCOPYCONTENT;
            allowPrintDocumentLabel.Text = PDFDocumentComponents.Properties.Resource.ALLOWPRINTDOCUMENT;
            encryptionLevelLabel.Text = PDFDocumentComponents.Properties.Resource.ENCRYPTIONLEVEL;
            
            // The 40-bit entry is always added first, so it is always index 0. The 128-bit entry
            // exists only as index 1 when Version is positive.
            comboBoxEncryptionLevel.Items.Add(PDFDocumentComponents.Properties.Resource.EN40BITRC4);
            if (_version > 0)
            {
                comboBoxEncryptionLevel.Items.Add(PDFDocumentComponents.Properties.Resource.EN128BITRC4);
            }
            
            // This order defines the stored ChangingDocument value: 0 is no changes, and 1 through
            // 4 are increasing change levels.
            comboBoxAllowChangeDocument.Items.Add(PDFDocumentComponents.Properties.Resource.DISALLOWCHANGES);
            comboBoxAllowChangeDocument.Items.Add(PDFDocumentComponents.Properties.Resource.ALLOWLEVEL1CHANGES);
            comboBoxAllowChangeDocument.Items.Add(PDFDocumentComponents.Properties.Resource.ALLOWLEVEL2CHANGES);
            comboBoxAllowChangeDocument.Items.Add(PDFDocumentComponents.Properties.Resource.ALLOWLEVEL3CHANGES);
            comboBoxAllowChangeDocument.Items.Add(PDFDocumentComponents.Properties.Resource.ALLOWLEVEL4CHANGES);
            // For copying, 0 disallows, 1 allows accessibility only and 2 allows copying. For
            // printing below, 0 disallows, 1 allows low quality and 2 allows any quality.
            comboBoxCopyContent.Items.Add(PDFDocumentComponents.Properties.Resource.DISALLOWCOPY);
            comboBoxCopyContent.Items.Add(PDFDocumentComponents.Properties.Resource.ALLOWCOPYFORACCESSIBILITYONLY);
            comboBoxCopyContent.Items.Add(PDFDocumentComponents.Properties.Resource.ALLOWCOPY);
            comboBoxPrintDocument.Items.Add(PDFDocumentComponents.Properties.Resource.DISALLOWPRINT);
            comboBoxPrintDocument.Items.Add(PDFDocumentComponents.Properties.Resource.ALLOWLOWPRINTQUALITYONLY);
            comboBoxPrintDocument.Items.Add(PDFDocumentComponents.Properties.Resource.ALLOWANYPRINTQUALITY);

            viewerPreferencesTabPage.Text = PDFDocumentComponents.Properties.Resource.VIEWERPREFERENCES;
            labelPageLayout.Text = PDFDocumentComponents.Properties.Resource.PAGELAYOUT;
            // Page layout indices 0 to 3 follow this order of adding.
            comboBoxPageLayout.Items.Add(PDFDocumentComponents.Properties.Resource.SINGLEPAGE);
            comboBoxPageLayout.Items.Add(PDFDocumentComponents.Properties.Resource.ONECOLUMN);
            comboBoxPageLayout.Items.Add(PDFDocumentComponents.Properties.Resource.TWOCOLUMNLEFT);
            comboBoxPageLayout.Items.Add(PDFDocumentComponents.Properties.Resource.TWOCOLUMNRIGHT);
            
            labelPageMode.Text = PDFDocumentComponents.Properties.Resource.PAGEMODE;
            // The first four page modes, indices 0 to 3, are always present, which is the range
            // InitializeProperties clamps to when Version is zero.
            comboBoxPageMode.Items.Add(PDFDocumentComponents.Properties.Resource.USENONE); 
            comboBoxPageMode.Items.Add(PDFDocumentComponents.Properties.Resource.USEOUTLINES);
            comboBoxPageMode.Items.Add(PDFDocumentComponents.Properties.Resource.USETHUMBNAILS);
            comboBoxPageMode.Items.Add(PDFDocumentComponents.Properties.Resource.FULLSCREEN);
            if (_version > 0)
            {
                // These two entries become indices 4 and 5 and exist only when Version is
                // positive.
                comboBoxPageMode.Items.Add(PDFDocumentComponents.Properties.Resource.USEOPTIONALCONTENT);
                comboBoxPageMode.Items.Add(PDFDocumentComponents.Properties.Resource.USEATTACHMENTS);
            }

            // Only the texts of the check boxes are localized; their checked state is set in
            // InitializeProperties.
            checkBoxCenterWindow.Text = PDFDocumentComponents.Properties.Resource.CENTERWINDOW;
            checkBoxFitWindow.Text = PDFDocumentComponents.Properties.Resource.FITWINDOW;
            checkBoxHideViewerMenuBar.Text = PDFDocumentComponents.Properties.Resource.HIDEVIEWERMENUBAR;
            checkBoxHideViewerToolBar.Text = PDFDocumentComponents.Properties.Resource.HIDEVIEWERTOOLBAR;
            checkBoxHideViewerUI.Text = PDFDocumentComponents.Properties.Resource.HIDEVIEWERUI;
        }
        #endregion

        #region Данные

        // свойства PDF файла
        private PDFPropertiesStruct _pdfProperties;

        // версия PDF
        private int _version;
        #endregion
    }
}
