/*
 * A modal options dialog that edits the application's user settings. On Load it replaces the
 * designer's English captions with strings from Resource and copies each Settings.Default value
 * into its control. When the dialog closes with OK, it writes every control value back to
 * Settings.Default. Any other close discards the edits. This code only assigns the settings and
 * does not call Save.
 */
using PDFMaker.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PDFMaker
{
  /// <summary>
  /// Options dialog
  /// </summary>
  internal class OptionsDialog : System.Windows.Forms.Form
  {
    
    #region Constructor
    /// <summary>
    /// Every control, and the Load and FormClosing handlers, is created and wired in
    /// InitializeComponent, so it must run before the form is shown.
    /// </summary>
    public OptionsDialog()
    {
      // 
      // form components initialization
      //
      InitializeComponent();
    }
    #endregion

    #region Methods
    /// <summary>
    /// Load runs before the form first appears, so the localized captions overwrite the hard-coded
    /// designer texts without any visible flicker.
    /// </summary>
    private void OptionsDialog_Load(object sender, EventArgs e)
    {

      this.Text = Resource.OPTIONS;
      this.generalTabPage.Text = Resource.GENERAL;
      this.isExpDocumentCheckBox.Text = Resource.EXPLANATORYDOCUMENT;
      this.directoryLabel.Text = Resource.WORKINGDIR;
      this.cancelButton.Text = Resource.CANCEL;
      this.isAutolauchCheckBox.Text = Resource.AUTOLAUNCH;
      this.isURLCheckBox.Text = Resource.URL;
      this.compressionLabel.Text = Resource.COMPRESSION;
      this.pdfVersionLabel.Text = Resource.PDFVERSION;
      this.authorLabel.Text = Resource.AUTHOR;
      this.subjectLabel.Text = Resource.SUBJECT;
      this.titleLabel.Text = Resource.TITLE;
      this.keywordsLabel.Text = Resource.KEYWORDS;

      this.isExpDocumentCheckBox.Checked = Properties.Settings.Default.IsExplanatoryDocument;
      this.isAutolauchCheckBox.Checked = Properties.Settings.Default.IsAutolaunch;
      this.isURLCheckBox.Checked = Properties.Settings.Default.IsURL;
      // SelectedIndex must lie between -1 and the item count minus one. Each combo box has two
      // items, so a stored value of 2 or more makes the setter throw ArgumentOutOfRangeException.
      this.compressionComboBox.SelectedIndex = Properties.Settings.Default.Compression;
      this.pdfVersionComboBox.SelectedIndex = Properties.Settings.Default.Version;
      this.authorTextBox.Text = Properties.Settings.Default.Author;
      this.keywordsTextBox.Text = Properties.Settings.Default.Keywords;
      this.subjectTextBox.Text = Properties.Settings.Default.Subject;
      this.titleTextBox.Text = Properties.Settings.Default.Title;
      this.directoryTextBox.Text = Properties.Settings.Default.WorkingDirectory;
      
    }
    /// <summary>
    /// FormClosing fires on every close. DialogResult is OK only when okButton closes the form,
    /// either by a click or by Enter as the AcceptButton. Cancel, Esc or the title-bar close leave
    /// it otherwise, so nothing is written.
    /// </summary>
    private void OptionsDialog_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
    {
      if (System.Windows.Forms.DialogResult.OK != DialogResult)
        return;

      Properties.Settings.Default.IsAutolaunch = isAutolauchCheckBox.Checked;
      Properties.Settings.Default.IsExplanatoryDocument = isExpDocumentCheckBox.Checked;
      Properties.Settings.Default.IsURL = isURLCheckBox.Checked;
      Properties.Settings.Default.WorkingDirectory = directoryTextBox.Text;
      Properties.Settings.Default.Author = authorTextBox.Text;
      Properties.Settings.Default.Keywords = keywordsTextBox.Text;
      Properties.Settings.Default.Subject = subjectTextBox.Text;
      Properties.Settings.Default.Title = titleTextBox.Text;
      // The index itself is saved, not the item text, so the item order in each combo box fixes
      // what a saved value means. For example, compression 1 means "Flate (zip)".
      Properties.Settings.Default.Compression = compressionComboBox.SelectedIndex;
      Properties.Settings.Default.Version = pdfVersionComboBox.SelectedIndex;
    }

    /// <summary>
    /// directoryTextBox is read-only, so this folder browser is the only way to change the working
    /// directory. It opens at the current path, and choosing Cancel keeps the old text.
    /// </summary>
    private void btnDirectory_Click(object sender, EventArgs e)
    {
      FolderBrowserDialog folderDialog = new FolderBrowserDialog();
      folderDialog.SelectedPath = directoryTextBox.Text;
      if (folderDialog.ShowDialog() == DialogResult.OK)
      {
         directoryTextBox.Text = folderDialog.SelectedPath;
      }
    }		
    #endregion
    
    #region Fields and Properties
    /// <summary>
    /// _components stays null in this class, so only base.Dispose releases the controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && _components != null)
      {
        _components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Layout is suspended on the form and both tab pages while controls are added and positioned,
    /// then resumed so the layout is computed only once.
    /// </summary>
    private void InitializeComponent()
    {
      this.okButton = new Button();
      this.cancelButton = new Button();
      this.optionsTabControl = new TabControl();
      this.generalTabPage = new TabPage();
      this.directoryLabel = new Label();
      this.directoryButton = new Button();
      this.directoryTextBox = new TextBox();
      this.isExpDocumentCheckBox = new CheckBox();
      this.pdfTabPage = new TabPage();
      this.keywordsLabel = new Label();
      this.subjectLabel = new Label();
      this.titleLabel = new Label();
      this.authorLabel = new Label();
      this.subjectTextBox = new TextBox();
      this.titleTextBox = new TextBox();
      this.keywordsTextBox = new TextBox();
      this.authorTextBox = new TextBox();
      this.pdfVersionLabel = new Label();
      this.pdfVersionComboBox = new ComboBox();
      this.compressionLabel = new Label();
      this.compressionComboBox = new ComboBox();
      this.isURLCheckBox = new CheckBox();
      this.isAutolauchCheckBox = new CheckBox();
      this.optionsTabControl.SuspendLayout();
      this.generalTabPage.SuspendLayout();
      this.pdfTabPage.SuspendLayout();
      this.SuspendLayout();
      // 
      // okButton
      // 
      this.okButton.DialogResult = DialogResult.OK;
      this.okButton.Location = new Point(212, 295);
      this.okButton.Name = "okButton";
      this.okButton.Size = new Size(75, 23);
      this.okButton.TabIndex = 0;
      this.okButton.Text = "OK";
      this.okButton.UseVisualStyleBackColor = true;
      // 
      // cancelButton
      // 
      this.cancelButton.DialogResult = DialogResult.Cancel;
      this.cancelButton.Location = new Point(293, 295);
      this.cancelButton.Name = "cancelButton";
      this.cancelButton.Size = new Size(73, 23);
      this.cancelButton.TabIndex = 1;
      this.cancelButton.Text = "Cancel";
      this.cancelButton.UseVisualStyleBackColor = true;
      // 
      // optionsTabControl
      // 
      this.optionsTabControl.Controls.Add(this.generalTabPage);
      this.optionsTabControl.Controls.Add(this.pdfTabPage);
      this.optionsTabControl.Location = new Point(0, 0);
      this.optionsTabControl.Name = "optionsTabControl";
      this.optionsTabControl.SelectedIndex = 0;
      this.optionsTabControl.Size = new Size(375, 290);
      this.optionsTabControl.TabIndex = 2;
      // 
      // generalTabPage
      // 
      this.generalTabPage.Controls.Add(this.directoryLabel);
      this.generalTabPage.Controls.Add(this.directoryButton);
      this.generalTabPage.Controls.Add(this.directoryTextBox);
      this.generalTabPage.Controls.Add(this.isExpDocumentCheckBox);
      this.generalTabPage.Location = new Point(4, 22);
      this.generalTabPage.Name = "generalTabPage";
      this.generalTabPage.Padding = new Padding(3);
      this.generalTabPage.Size = new Size(367, 264);
      this.generalTabPage.TabIndex = 0;
      this.generalTabPage.Text = "General";
      // 
      // directoryLabel
      // 
      this.directoryLabel.AutoSize = true;
      this.directoryLabel.Location = new Point(27, 112);
      this.directoryLabel.Name = "directoryLabel";
      this.directoryLabel.Size = new Size(92, 13);
      this.directoryLabel.TabIndex = 4;
      this.directoryLabel.Text = "Working Directory";
      // 
      // directoryButton
      // 
      this.directoryButton.Location = new Point(315, 138);
      this.directoryButton.Name = "directoryButton";
      this.directoryButton.Size = new Size(40, 20);
      this.directoryButton.TabIndex = 3;
      this.directoryButton.Text = "...";
      this.directoryButton.UseVisualStyleBackColor = true;
      this.directoryButton.Click += new EventHandler(this.btnDirectory_Click);
      // 
      // directoryTextBox
      // 
      this.directoryTextBox.Location = new Point(30, 138);
      this.directoryTextBox.Name = "directoryTextBox";
      this.directoryTextBox.ReadOnly = true;
      this.directoryTextBox.Size = new Size(279, 20);
      this.directoryTextBox.TabIndex = 2;
      // 
      // isExpDocumentCheckBox
      // 
      this.isExpDocumentCheckBox.AutoSize = true;
      this.isExpDocumentCheckBox.Location = new Point(30, 36);
      this.isExpDocumentCheckBox.Name = "isExpDocumentCheckBox";
      this.isExpDocumentCheckBox.Size = new Size(211, 17);
      this.isExpDocumentCheckBox.TabIndex = 0;
      this.isExpDocumentCheckBox.Text = "Create explanatory document at startup";
      this.isExpDocumentCheckBox.UseVisualStyleBackColor = true;
      // 
      // pdfTabPage
      // 
      this.pdfTabPage.Controls.Add(this.keywordsLabel);
      this.pdfTabPage.Controls.Add(this.subjectLabel);
      this.pdfTabPage.Controls.Add(this.titleLabel);
      this.pdfTabPage.Controls.Add(this.authorLabel);
      this.pdfTabPage.Controls.Add(this.subjectTextBox);
      this.pdfTabPage.Controls.Add(this.titleTextBox);
      this.pdfTabPage.Controls.Add(this.keywordsTextBox);
      this.pdfTabPage.Controls.Add(this.authorTextBox);
      this.pdfTabPage.Controls.Add(this.pdfVersionLabel);
      this.pdfTabPage.Controls.Add(this.pdfVersionComboBox);
      this.pdfTabPage.Controls.Add(this.compressionLabel);
      this.pdfTabPage.Controls.Add(this.compressionComboBox);
      this.pdfTabPage.Controls.Add(this.isURLCheckBox);
      this.pdfTabPage.Controls.Add(this.isAutolauchCheckBox);
      this.pdfTabPage.Location = new Point(4, 22);
      this.pdfTabPage.Name = "pdfTabPage";
      this.pdfTabPage.Padding = new Padding(3);
      this.pdfTabPage.Size = new Size(367, 264);
      this.pdfTabPage.TabIndex = 1;
      this.pdfTabPage.Text = "PDF";
      // 
      // keywordsLabel
      // 
      this.keywordsLabel.AutoSize = true;
      this.keywordsLabel.Location = new Point(205, 200);
      this.keywordsLabel.Name = "keywordsLabel";
      this.keywordsLabel.Size = new Size(56, 13);
      this.keywordsLabel.TabIndex = 13;
      this.keywordsLabel.Text = "Keywords:";
      // 
      // subjectLabel
      // 
      this.subjectLabel.AutoSize = true;
      this.subjectLabel.Location = new Point(24, 200);
      this.subjectLabel.Name = "subjectLabel";
      this.subjectLabel.Size = new Size(46, 13);
      this.subjectLabel.TabIndex = 12;
      this.subjectLabel.Text = "Subject:";
      // 
      // titleLabel
      // 
      this.titleLabel.AutoSize = true;
      this.titleLabel.Location = new Point(205, 155);
      this.titleLabel.Name = "titleLabel";
      this.titleLabel.Size = new Size(30, 13);
      this.titleLabel.TabIndex = 11;
      this.titleLabel.Text = "Title:";
      // 
      // authorLabel
      // 
      this.authorLabel.AutoSize = true;
      this.authorLabel.Location = new Point(24, 155);
      this.authorLabel.Name = "authorLabel";
      this.authorLabel.Size = new Size(41, 13);
      this.authorLabel.TabIndex = 10;
      this.authorLabel.Text = "Author:";
      // 
      // subjectTextBox
      // 
      this.subjectTextBox.Location = new Point(27, 216);
      this.subjectTextBox.Name = "subjectTextBox";
      this.subjectTextBox.Size = new Size(127, 20);
      this.subjectTextBox.TabIndex = 7;
      // 
      // titleTextBox
      // 
      this.titleTextBox.Location = new Point(208, 171);
      this.titleTextBox.Name = "titleTextBox";
      this.titleTextBox.Size = new Size(127, 20);
      this.titleTextBox.TabIndex = 8;
      // 
      // keywordsTextBox
      // 
      this.keywordsTextBox.Location = new Point(208, 216);
      this.keywordsTextBox.Name = "keywordsTextBox";
      this.keywordsTextBox.Size = new Size(127, 20);
      this.keywordsTextBox.TabIndex = 9;
      // 
      // authorTextBox
      // 
      this.authorTextBox.Location = new Point(27, 171);
      this.authorTextBox.Name = "authorTextBox";
      this.authorTextBox.Size = new Size(127, 20);
      this.authorTextBox.TabIndex = 6;
      // 
      // pdfVersionLabel
      // 
      this.pdfVersionLabel.AutoSize = true;
      this.pdfVersionLabel.Location = new Point(205, 94);
      this.pdfVersionLabel.Name = "pdfVersionLabel";
      this.pdfVersionLabel.Size = new Size(69, 13);
      this.pdfVersionLabel.TabIndex = 5;
      this.pdfVersionLabel.Text = "PDF Version:";
      // 
      // pdfVersionComboBox
      // 
      this.pdfVersionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
      this.pdfVersionComboBox.FormattingEnabled = true;
      this.pdfVersionComboBox.Items.AddRange(new object[] {
        "Acrobat 4.x",
        "Acrobat 5.x"});
      this.pdfVersionComboBox.Location = new Point(208, 110);
      this.pdfVersionComboBox.Name = "pdfVersionComboBox";
      this.pdfVersionComboBox.Size = new Size(127, 21);
      this.pdfVersionComboBox.TabIndex = 4;
      // 
      // compressionLabel
      // 
      this.compressionLabel.AutoSize = true;
      this.compressionLabel.Location = new Point(24, 94);
      this.compressionLabel.Name = "compressionLabel";
      this.compressionLabel.Size = new Size(70, 13);
      this.compressionLabel.TabIndex = 3;
      this.compressionLabel.Text = "Compression:";
      // 
      // compressionComboBox
      // 
      this.compressionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
      this.compressionComboBox.Items.AddRange(new object[] {
        "None",
        "Flate (zip)"});
      this.compressionComboBox.Location = new Point(27, 110);
      this.compressionComboBox.Name = "compressionComboBox";
      this.compressionComboBox.Size = new Size(127, 21);
      this.compressionComboBox.TabIndex = 2;
      // 
      // isURLCheckBox
      // 
      this.isURLCheckBox.AutoSize = true;
      this.isURLCheckBox.Location = new Point(27, 61);
      this.isURLCheckBox.Name = "isURLCheckBox";
      this.isURLCheckBox.Size = new Size(144, 17);
      this.isURLCheckBox.TabIndex = 1;
      this.isURLCheckBox.Text = "URL automatic detection";
      this.isURLCheckBox.UseVisualStyleBackColor = true;
      // 
      // isAutolauchCheckBox
      // 
      this.isAutolauchCheckBox.AutoSize = true;
      this.isAutolauchCheckBox.Location = new Point(27, 29);
      this.isAutolauchCheckBox.Name = "isAutolauchCheckBox";
      this.isAutolauchCheckBox.Size = new Size(173, 17);
      this.isAutolauchCheckBox.TabIndex = 0;
      this.isAutolauchCheckBox.Text = "Autolaunch PDF Viewer (if any)";
      this.isAutolauchCheckBox.UseVisualStyleBackColor = true;
      // 
      // OptionsDialog
      // 
      this.AcceptButton = this.okButton;
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.AutoSize = true;
      this.CancelButton = this.cancelButton;
      this.ClientSize = new Size(371, 337);
      this.Controls.Add(this.optionsTabControl);
      this.Controls.Add(this.cancelButton);
      this.Controls.Add(this.okButton);
      this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
      this.Name = "OptionsDialog";
      this.StartPosition = FormStartPosition.CenterParent;
      this.Load += new EventHandler(this.OptionsDialog_Load);
      this.FormClosing += new FormClosingEventHandler(this.OptionsDialog_FormClosing);
      this.optionsTabControl.ResumeLayout(false);
      this.generalTabPage.ResumeLayout(false);
      this.generalTabPage.PerformLayout();
      this.pdfTabPage.ResumeLayout(false);
      this.pdfTabPage.PerformLayout();
      this.ResumeLayout(false);
    }

    private System.Windows.Forms.Button okButton;
    private System.Windows.Forms.TabControl optionsTabControl;
    private System.Windows.Forms.TabPage generalTabPage;
    private System.Windows.Forms.TabPage pdfTabPage;
    private System.Windows.Forms.CheckBox isExpDocumentCheckBox;
    private System.Windows.Forms.Button directoryButton;
    private System.Windows.Forms.TextBox directoryTextBox;
    private System.Windows.Forms.Label directoryLabel;
    private System.Windows.Forms.CheckBox isURLCheckBox;
    private System.Windows.Forms.CheckBox isAutolauchCheckBox;
    private System.Windows.Forms.Label pdfVersionLabel;
    private System.Windows.Forms.ComboBox pdfVersionComboBox;
    private System.Windows.Forms.Label compressionLabel;
    private System.Windows.Forms.ComboBox compressionComboBox;
    private System.Windows.Forms.TextBox authorTextBox;
    private System.Windows.Forms.TextBox subjectTextBox;
    private System.Windows.Forms.TextBox titleTextBox;
    private System.Windows.Forms.TextBox keywordsTextBox;
    private System.Windows.Forms.Label keywordsLabel;
    private System.Windows.Forms.Label subjectLabel;
    private System.Windows.Forms.Label titleLabel;
    private System.Windows.Forms.Label authorLabel;
    private System.Windows.Forms.Button cancelButton;
    // Keep generator component
    private System.ComponentModel.IContainer _components = null;
    #endregion
  }
}
