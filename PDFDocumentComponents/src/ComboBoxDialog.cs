/*
 * Offers the given names in an editable combo box and hands back whatever text the box holds when
 * the dialog closes. OK or Enter close it with OK; Cancel or Esc close it with Cancel.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using PDFDocumentComponents.Properties;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Picks a radio-button group name: one of the names given, or a new one typed in.
    /// </summary>
    public class ComboBoxDialog : Form
    {
        #region Constructors

        public ComboBoxDialog(List<string> items)
        {
            InitializeComponent();
            Text = Resource.GROUPNAME;
            okButton.Text = Resource.OK;
            cancelButton.Text = Resource.CANCEL;
            // The given list is copied into the box, so later changes to that list do not reach
            // the dialog.
            comboBox.Items.AddRange(items.ToArray());
        }

        #endregion

        #region Properties

        /// <summary>
        /// The name shown in the box, picked or typed.
        /// </summary>
        public string SelectedItem
        {
            get
            {
                // The text is returned as shown, so a typed name that matches none of the given
                // items is returned too.
                return comboBox.Text;
            }
            set
            {
                comboBox.Text = value;
            }
        }

        #endregion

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
            this.comboBox = new System.Windows.Forms.ComboBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // comboBox
            // 
            this.comboBox.Location = new System.Drawing.Point(12, 12);
            this.comboBox.Name = "comboBox";
            this.comboBox.Size = new System.Drawing.Size(188, 21);
            this.comboBox.TabIndex = 0;
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(30, 48);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 1;
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(111, 48);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // ComboBoxDialog
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(218, 83);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.comboBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "ComboBoxDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        #region Members

        private IContainer components = null;
        private ComboBox comboBox;
        private Button okButton;
        private Button cancelButton;

        #endregion
    }
}
