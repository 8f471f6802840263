/*
 * Shows a prompt for a PDF password and keeps the typed text for the caller. The OK and Cancel
 * buttons carry DialogResult values, so clicking either one closes the form when it is shown as a
 * dialog. Only the OK click copies the text box into the stored password, which the caller reads
 * through Password afterwards.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Represents a form which requires user to enter password to open a PDF document.
    /// </summary>
    public class PasswordForm : Form
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer m_components;
        private Label enterPasswordLabel;
        private TextBox textBoxPassword;
        private Button okButton;
        private Button cancelButton;

        private string m_password;

        /// <summary>
        /// Creates an instance of PasswordForm class.
        /// </summary>
        public PasswordForm()
        {
            // InitializeComponent must run first because it creates the controls whose texts are
            // set next; these resource strings replace the texts assigned in the designer code.
            InitializeComponent();
            this.Text = Properties.Resource.PASSWORD;
            okButton.Text = Properties.Resource.OK;
            cancelButton.Text = Properties.Resource.CANCEL;
            enterPasswordLabel.Text = Properties.Resource.ENTERPASSWORD;
        }

        /// <summary>
        /// Returns the password entered by user.
        /// </summary>
        public string Password
        {
            get
            {
                // Stays null unless OK was clicked; Cancel, Escape or closing the window leave it
                // unset.
                return m_password;
            }
        }

        private void okButton_Click(object sender, System.EventArgs e)
        {
            // Also reached by pressing Enter, because the OK button is the form's AcceptButton.
            m_password = textBoxPassword.Text;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">disposing</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (m_components != null))
            {
                m_components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.enterPasswordLabel = new System.Windows.Forms.Label();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // enterPasswordLabel
            // 
            this.enterPasswordLabel.AutoSize = true;
            this.enterPasswordLabel.Location = new System.Drawing.Point(13, 13);
            this.enterPasswordLabel.Name = "enterPasswordLabel";
            this.enterPasswordLabel.Size = new System.Drawing.Size(226, 13);
            this.enterPasswordLabel.TabIndex = 0;
            this.enterPasswordLabel.Text = "This file is protected. Please enter a password:";
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Location = new System.Drawing.Point(16, 41);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.Size = new System.Drawing.Size(267, 20);
            this.textBoxPassword.TabIndex = 1;
            this.textBoxPassword.UseSystemPasswordChar = true;
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(126, 79);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(208, 79);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // PasswordForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(302, 114);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.textBoxPassword);
            this.Controls.Add(this.enterPasswordLabel);
            this.Name = "PasswordForm";
            this.Text = "Password";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion  
    }
}
