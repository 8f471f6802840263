/*
 * Modal rename dialog: a combo box offers the names in the static Names list as items and
 * auto-complete suggestions, and starts with FieldName. Every edit is copied back into FieldName
 * for the caller to read after OK. Enter and Escape act as the OK and Cancel buttons.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using PDFDocumentComponents.Properties;

namespace PDFDocumentComponents
{
    public class NameDialog : Form
    {
        #region Properties
        /// <summary>
        /// Static, so one list serves every NameDialog instance.
        /// </summary>
        public static List<string> Names
        {
            get 
            {
                return names;
            }
            set 
            {
                names = value;
            }
        }
        public string FieldName
        {
            get 
            {
                return fieldName;
            }
            set 
            {
                fieldName = value;
            }
        }
        #endregion

        #region Constructors

        public NameDialog()
        {
            InitializeComponent();
            initializeResourceStrings();
        }

        #endregion

        #region  EventHandlers

        /// <summary>
        /// Runs when the form is first shown, so Names and FieldName must be set before ShowDialog;
        /// a null or empty list adds no items or suggestions.
        /// </summary>
        private void NameDialog_Load(object sender, System.EventArgs e)
        {
            if (names != null && names.Count != 0)
            {
                AutoCompleteStringCollection source = new AutoCompleteStringCollection();
                source.AddRange(names.ToArray());
                nameComboBox.AutoCompleteCustomSource = source;
                nameComboBox.Items.AddRange(names.ToArray());
            }
            if (!string.IsNullOrEmpty(fieldName))
            {
                // Setting Text raises TextChanged, which writes the same value back to fieldName.
                nameComboBox.Text = fieldName;
            }
        }

        #endregion

        #region Initialization
        private void initializeResourceStrings()
        {
            // Replaces the designer's placeholder texts, so it must run after InitializeComponent.
            Text = Resource.RENAME_OBJECT;
            enterLabel.Text = Resource.ENTER_NEWNAME;
            okButton.Text = Resource.OK;
            cancelButton.Text = Resource.CANCEL;
        }
        #endregion
        private void nameComboBox_TextChanged(object sender, System.EventArgs e)
        {
            fieldName = nameComboBox.Text;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.nameComboBox = new System.Windows.Forms.ComboBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.enterLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // nameComboBox
            // 
            this.nameComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.nameComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.nameComboBox.Location = new System.Drawing.Point(12, 34);
            this.nameComboBox.Name = "nameComboBox";
            this.nameComboBox.Size = new System.Drawing.Size(188, 21);
            this.nameComboBox.TabIndex = 0;
            this.nameComboBox.TextChanged += new System.EventHandler(this.nameComboBox_TextChanged);
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(30, 77);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(111, 77);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(73, 23);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // enterLabel
            // 
            this.enterLabel.AutoSize = true;
            this.enterLabel.Location = new System.Drawing.Point(9, 18);
            this.enterLabel.Name = "enterLabel";
            this.enterLabel.Size = new System.Drawing.Size(35, 13);
            this.enterLabel.TabIndex = 3;
            this.enterLabel.Text = "label1";
            // 
            // NameDialog
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(218, 111);
            this.Controls.Add(this.enterLabel);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.nameComboBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "NameDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Name";
            this.Load += new System.EventHandler(this.NameDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region Members

        private static List<string> names;
        private string fieldName;

        private IContainer components = null;
        private ComboBox nameComboBox;
        private Button okButton;
        private Button cancelButton;
        private Label enterLabel;

        #endregion
    }
}
