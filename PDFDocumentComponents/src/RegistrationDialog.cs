/*
 * Collects a name, organization and registration code, and checks the code when the dialog is
 * closed with OK before saving it through the static Registration properties. Load fills the
 * fields from the stored registration when the app already counts as registered. The code box's
 * change handler keeps m_regCode equal to the typed code, and the closing handler validates that
 * code. For the three listed project types a code is checked as either a month code or a regular
 * code, while other project types go through KeyGen1. Saving the code makes Registration re-check
 * it, and the closing handler then reads IsRegistered to choose its message; an invalid code
 * cancels the close.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;   

namespace PDFDocumentComponents
{
	/// <summary>
	/// Dialog that represents app's registration
	/// </summary>
	public class RegistrationDialog : Form
	{
		/// <summary>
		/// Project type
		/// </summary>
		private ProjectType projectType;

		/// <summary>
		/// String with registration code
		/// </summary>
		private string m_regCode = "";

		/// <summary>
		/// A required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// Button that represents ok command
        /// </summary>
		private System.Windows.Forms.Button okButton;

        /// <summary>
        /// Button tat represents cancel command
        /// </summary>
		private System.Windows.Forms.Button cancelButton;

        /// <summary>
        /// Label that represents registration code
        /// </summary>
		private System.Windows.Forms.Label regCodeLabel;

        /// <summary>
        /// Text box for registration code
        /// </summary>
		private System.Windows.Forms.TextBox textBoxRegCode;

        /// <summary>
        /// Text box for name
        /// </summary>
		private System.Windows.Forms.TextBox textBoxName;

        /// <summary>
        /// Label that represents name
        /// </summary>
		private System.Windows.Forms.Label labelName;

        /// <summary>
        /// Text box for organization
        /// </summary>
		private System.Windows.Forms.TextBox textBoxOrganization;

        /// <summary>
        /// Label that represents organization
        /// </summary>
		private System.Windows.Forms.Label labelOrganization;


		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="project"></param>
		public RegistrationDialog(ProjectType project)
		{
			// InitializeComponents hooks up the Load and FormClosing handlers, which only run once
			// the dialog is shown, and projectType is set by then.
			InitializeComponents();
			projectType = project;
		}

		/// <summary>
		/// Handles the Load event of the dialog
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void RegistrationDialog_Load(object sender, System.EventArgs e)
		{
			// Default title; it is replaced just below when a registration is already in effect.
			Text = Properties.Resource.REGISTRATION;
         
			if (Registration.IsRegistered)
			{
				Text = Properties.Resource.ISREGISTERED;
				// Assigning the code box raises TextChanged, so m_regCode also picks up the stored
				// code here; these getters read values from the registry under
				// Registration.SubKey.
				textBoxRegCode.Text = Registration.RegistrationCode;
				textBoxName.Text = Registration.RegistrationName;
				textBoxOrganization.Text = Registration.RegistrationOrganization;
			}
			else
			{
				// The localized code label is set only in the unregistered case; otherwise the
				// design-time text stays.
				regCodeLabel.Text = Properties.Resource.REGCODE;
			}

			okButton.Text = Properties.Resource.OK;
			cancelButton.Text = Properties.Resource.CANCEL;
		}

		/// <summary>
		/// Validates the entered code when the dialog is closed with OK
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void RegistrationDialog_Closing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Cancel, Escape, the window close box or any other result skips validation entirely.
			if (DialogResult.OK != DialogResult)
			{
				return;
			}

			// Separate flags keep month codes apart from regular codes, because a month code that
			// passes its format check can still be rejected as expired once it is stored.
			bool validation = false;
            bool valMonth = false;
			// An exception from either checker leaves both flags false, so it is reported as an
			// invalid code instead of escaping the close event.
			try
			{
                if (projectType == ProjectType.FormPilotHome || projectType == ProjectType.FormPilotPro || projectType == ProjectType.FormPilotOffice)
				{
					FormPilotKeyGen fpCheck = new FormPilotKeyGen();
                    fpCheck.ProjectType = projectType;
                    // IsMonthKey treats a code longer than one character that starts with 'Z' as a
                    // month code: for example "Z12" goes to checkMonthCode and "A12" goes to
                    // checkCode.
                    if (Registration.IsMonthKey(m_regCode)) valMonth = fpCheck.checkMonthCode(m_regCode);
					else validation = fpCheck.checkCode(m_regCode, false);
				}
				else
				{
					string key = m_regCode;
					KeyGen1 keyGen1 = KeyGen1.Create();
                    // Only the typed registration code is checked here; the name and organization
                    // boxes take no part in validation.
                    validation = keyGen1.CheckCode(Registration.ProjName, Registration.UserName, key).IsCodeCorrect;
				}
			}
			catch
			{

			}
			if (validation || valMonth)
			{
				// Setting RegistrationCode writes the registry value and calls
				// Registration.CheckRegistration, which recomputes IsRegistered, so this must come
				// before the IsRegistered test below.
				Registration.RegistrationCode = textBoxRegCode.Text;
				Registration.RegistrationName = textBoxName.Text;
				Registration.RegistrationOrganization = textBoxOrganization.Text;
                // For a month code the re-check fails only when the code is already in the saved
                // month list with a start date more than 31 days before today; a code not yet in
                // the list counts as unexpired.
                if (Registration.IsRegistered)
				{
                    StringBuilder builder = new StringBuilder();
                    builder.Append(Properties.Resource.REGOK);
                    builder.Append(" ");
                    builder.Append(Properties.Resource.RESTARTPROG);
                    MessageBox.Show(this, builder.ToString(), Properties.Resource.REGISTRATION, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                }
                else if (valMonth)
                {
                    // Reached when a month code passed its format check but the re-check found it
                    // expired; the close is not cancelled in this case.
                    MessageBox.Show(PDFDocumentComponents.Properties.Resource.MONTHKEYISEXPIRED, PDFDocumentComponents.Properties.Resource.REGISTRATION, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
			else
			{
				MessageBox.Show(Properties.Resource.REGCODEISNOTVALID, Properties.Resource.REGISTRATION, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				// Keeps the form open so the user can correct the code or press Cancel.
				e.Cancel = true;
			}
            // The month code is recorded only after the re-check, so a first-time code is checked
            // with no entry and then saved with today's date. A code already in the list keeps its
            // original date, because the save skips existing entries.
            if (valMonth)
            {
                Registration.CheckKeyAndSaveItInTheMonthKeyList(m_regCode);
            }
		}

		/// <summary>
		/// Stores the entered registration code
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void textBoxRegCode_Changed(object sender, System.EventArgs e)
		{
			// Runs on every edit of the code box, so m_regCode always matches its text, including
			// text assigned by Load.
			m_regCode = textBoxRegCode.Text;
		}

		/// <summary>
		/// Cleans up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponents()
		{
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.regCodeLabel = new System.Windows.Forms.Label();
            this.textBoxRegCode = new System.Windows.Forms.TextBox();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.labelName = new System.Windows.Forms.Label();
            this.textBoxOrganization = new System.Windows.Forms.TextBox();
            this.labelOrganization = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(67, 151);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 0;
            // Design-time caption; Load replaces it with the localized resource string.
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(149, 151);
            this.cancelButton.MaximumSize = new System.Drawing.Size(73, 23);
            this.cancelButton.MinimumSize = new System.Drawing.Size(73, 23);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(73, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // regCodeLabel
            // 
            this.regCodeLabel.AutoSize = true;
            this.regCodeLabel.Location = new System.Drawing.Point(15, 97);
            this.regCodeLabel.Name = "regCodeLabel";
            this.regCodeLabel.Size = new System.Drawing.Size(93, 13);
            this.regCodeLabel.TabIndex = 4;
            // Placeholder caption, overwritten by Load only for an unregistered app.
            this.regCodeLabel.Text = "Registration code:";
            // 
            // textBoxRegCode
            // 
            this.textBoxRegCode.Location = new System.Drawing.Point(12, 114);
            this.textBoxRegCode.Name = "textBoxRegCode";
            this.textBoxRegCode.Size = new System.Drawing.Size(266, 20);
            this.textBoxRegCode.TabIndex = 5;
            // This wiring is what keeps m_regCode current for the closing check.
            this.textBoxRegCode.TextChanged += new System.EventHandler(this.textBoxRegCode_Changed);
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(12, 25);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(266, 20);
            this.textBoxName.TabIndex = 7;
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(15, 8);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(38, 13);
            this.labelName.TabIndex = 6;
            this.labelName.Text = "Name:";
            // 
            // textBoxOrganization
            // 
            this.textBoxOrganization.Location = new System.Drawing.Point(12, 69);
            this.textBoxOrganization.Name = "textBoxOrganization";
            this.textBoxOrganization.Size = new System.Drawing.Size(266, 20);
            this.textBoxOrganization.TabIndex = 9;
            // 
            // labelOrganization
            // 
            this.labelOrganization.AutoSize = true;
            this.labelOrganization.Location = new System.Drawing.Point(15, 52);
            this.labelOrganization.Name = "labelOrganization";
            this.labelOrganization.Size = new System.Drawing.Size(69, 13);
            this.labelOrganization.TabIndex = 8;
            this.labelOrganization.Text = "Organization:";
            // 
            // RegistrationDialog
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            // With okButton as AcceptButton and this button as CancelButton, Enter and Escape go
            // through the same FormClosing check as clicking the buttons.
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(290, 190);
            this.Controls.Add(this.textBoxOrganization);
            this.Controls.Add(this.labelOrganization);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.textBoxRegCode);
            this.Controls.Add(this.regCodeLabel);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "RegistrationDialog";
            // CenterParent takes effect when the dialog is shown with an owner.
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.RegistrationDialog_Load);
            // FormClosing fires on every close, which is why the handler first filters on
            // DialogResult; the OK button's DialogResult of OK is what lets validation run.
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RegistrationDialog_Closing);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
	}
}
