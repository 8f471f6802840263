/*
 * A modal form that asks for a registration code and checks it on close. Load sets captions from
 * resources, and TextChanged copies the box into m_regCode. When closed with OK, FormClosing
 * checks that copy. On success it shows a restart notice and saves the text under the current
 * user's registry; otherwise it warns and keeps the dialog open.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using Resource = PDFMaker.Properties.Resource;

namespace PDFMaker
{
	internal class RegistrationDialog : Form
	{
		#region Private Variables

		bool m_isReg;
		private Button okButton;
		private Button cancelButton;
		private Label regCodeLabel;
		private TextBox regCodeTextBox;
		string m_regCode = "";
		private IContainer components = null;

		#endregion

		#region Constructor

		public RegistrationDialog()
		{
			InitializeComponent();
		}

		#endregion

		#region Event Handlers

		private void RegistrationDialog_Load(object sender, EventArgs e)
		{
			Text = Resource.REGISTRATION;
			regCodeLabel.Text = Resource.REGCODE;
			cancelButton.Text = Resource.CANCEL;
		}

		private void RegistrationDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Only the OK result runs the check, so Cancel or the close box closes the dialog
			// without checking.
			if (DialogResult.OK == DialogResult)
			{
				m_isReg = false;
				// Any exception from creating or running the checker leaves m_isReg false, so it
				// is handled like an invalid code.
				try
				{
					String regKey = m_regCode;
					PDFDocumentComponents.KeyGen1 keyGen = PDFDocumentComponents.KeyGen1.Create();
					PDFDocumentComponents.KeyGen1.CheckCodeResult res = keyGen.CheckCode("PDFMaker", "AlbeRo", regKey);
					m_isReg = res.IsCodeCorrect;
				}
				catch { }

				if (m_isReg)
				{
					System.Text.StringBuilder sb = new System.Text.StringBuilder();
					sb.Append(Resource.REGOK);
					sb.Append(" ");
					sb.Append(Resource.RESTARTPROG);
					MessageBox.Show(sb.ToString(), Resource.REGISTRATION, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

					RegistryKey registryKey = Registry.CurrentUser.CreateSubKey("Software\\PDF Maker Pilot");
					registryKey.SetValue("regKey", regCodeTextBox.Text);
					registryKey.Close();
				}
				else
				{
					MessageBox.Show(Resource.REGCODEISNOTVALID, Resource.REGISTRATION, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					// Cancelling the close keeps the dialog open so the user can correct the code.
					e.Cancel = true;
				}
			}
		}

		private void regCodeTextBox_TextChanged(object sender, EventArgs e)
		{
			// Updated on every edit, so the value checked on close matches the box.
			m_regCode = regCodeTextBox.Text;
		}
       
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.okButton = new Button();
			this.cancelButton = new Button();
			this.regCodeLabel = new Label();
			this.regCodeTextBox = new TextBox();
			this.SuspendLayout();
			// 
			// okButton
			// 
			this.okButton.DialogResult = DialogResult.OK;
			this.okButton.Location = new Point(37, 49);
			this.okButton.Name = "okButton";
			this.okButton.Size = new Size(75, 23);
			this.okButton.TabIndex = 0;
			this.okButton.Text = "OK";
			this.okButton.UseVisualStyleBackColor = true;
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.cancelButton.Location = new Point(118, 49);
			this.cancelButton.MaximumSize = new Size(73, 23);
			this.cancelButton.MinimumSize = new Size(73, 23);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new Size(73, 23);
			this.cancelButton.TabIndex = 1;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.UseVisualStyleBackColor = true;
			// 
			// regCodeLabel
			// 
			this.regCodeLabel.AutoSize = true;
			this.regCodeLabel.Location = new Point(12, 9);
			this.regCodeLabel.Name = "regCodeLabel";
			this.regCodeLabel.Size = new Size(0, 13);
			this.regCodeLabel.TabIndex = 4;
			// 
			// regCodeTextBox
			// 
			this.regCodeTextBox.Location = new Point(15, 25);
			this.regCodeTextBox.Name = "regCodeTextBox";
			this.regCodeTextBox.Size = new Size(196, 20);
			this.regCodeTextBox.TabIndex = 5;
			this.regCodeTextBox.TextChanged += new EventHandler(this.regCodeTextBox_TextChanged);
			// 
			// RegistrationDialog
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.AutoSize = true;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new Size(224, 95);
			this.Controls.Add(this.regCodeTextBox);
			this.Controls.Add(this.regCodeLabel);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.Name = "RegistrationDialog";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Load += new EventHandler(this.RegistrationDialog_Load);
			this.FormClosing += new FormClosingEventHandler(this.RegistrationDialog_FormClosing);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
    }
}
