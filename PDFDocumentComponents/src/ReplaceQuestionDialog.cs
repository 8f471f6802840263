using System;
using System.Windows;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace PDFDocumentComponents
{
	/// <summary>
	/// Dialog that asks question "Would You Like To Replace Content?"
	/// </summary>
	public class ReplaceQuestionDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// String with name of field of agent that is to be replaced
		/// </summary>
		private string m_fieldName = String.Empty;

		/// <summary>
		/// Repeat or not
		/// </summary>
		private bool repeat;

		/// <summary>
		/// A required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// Label that represents question
        /// </summary>
		private System.Windows.Forms.Label questionLabel;

        /// <summary>
        /// Check box "Repeat"
        /// </summary>
		private System.Windows.Forms.CheckBox repeatCheckBox;

        /// <summary>
        /// Button "Replace"
        /// </summary>
		private System.Windows.Forms.Button replaceButton;

        /// <summary>
        /// Button "Ignore"
        /// </summary>
		private System.Windows.Forms.Button ignoreButton;

        /// <summary>
        /// Button "Cancel"
        /// </summary>
		private System.Windows.Forms.Button cancelButton;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="fieldName"></param>
		public ReplaceQuestionDialog(string fieldName)
		{
			// Empty as well as null names are rejected because the name is part of the question
			// text.
			if(String.IsNullOrEmpty(fieldName))
			{
				throw new System.ArgumentNullException("fieldName");
			}
			m_fieldName = fieldName;
			InitializeComponents();
		}

		/// <summary>
		/// Repeat or not
		/// </summary>
		public bool Repeat
		{
			get { return repeat; }
		}

		/// <summary>
		/// Handles the Load event of the dialog
		/// </summary>
		private void RepelaceQuestionDialog_Load(object sender, System.EventArgs e)
		{
			RespelaceQuestionDialog_Load();
		}

		/// <summary>
		/// Method for setting load stuff
		/// </summary>
		private void RespelaceQuestionDialog_Load()
		{
			Text = Properties.Resource.REPLACECONTENT;
			// The question ends with the field name and a question mark. For a field "Address" it
			// reads "<REPLACEQUESTION> Address?".
			questionLabel.Text = Properties.Resource.REPLACEQUESTION + " " + m_fieldName + "?";
			repeatCheckBox.Text = Properties.Resource.REPEATREPLACE;
			replaceButton.Text = Properties.Resource.REPLACE;
			ignoreButton.Text = Properties.Resource.IGNORE;
			cancelButton.Text = Properties.Resource.CANCEL;
		}

		/// <summary>
		/// Stores the state of the repeat check box
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void textBoxRegCode_Changed(object sender, System.EventArgs e)
		{
			// Despite its name, this handler is wired to the check box. Repeat keeps the last
			// checked state after the dialog has closed.
			repeat = repeatCheckBox.Checked;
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
            this.questionLabel = new System.Windows.Forms.Label();
            this.repeatCheckBox = new System.Windows.Forms.CheckBox();
            this.replaceButton = new System.Windows.Forms.Button();
            this.ignoreButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // questionLabel
            // 
            this.questionLabel.AutoSize = true;
            this.questionLabel.Location = new System.Drawing.Point(12, 23);
            this.questionLabel.Name = "questionLabel";
            this.questionLabel.Size = new System.Drawing.Size(50, 13);
            this.questionLabel.TabIndex = 0;
            this.questionLabel.Text = "Question";
            // 
            // repeatCheckBox
            // 
            this.repeatCheckBox.AutoSize = true;
            this.repeatCheckBox.Location = new System.Drawing.Point(15, 80);
            this.repeatCheckBox.Name = "repeatCheckBox";
            this.repeatCheckBox.Size = new System.Drawing.Size(61, 17);
            this.repeatCheckBox.TabIndex = 1;
            this.repeatCheckBox.Text = "Repeat";
            this.repeatCheckBox.UseVisualStyleBackColor = true;
            // This handler is the only thing that keeps Repeat in step with the check box.
            this.repeatCheckBox.CheckedChanged += new System.EventHandler(this.textBoxRegCode_Changed);
            // 
            // replaceButton
            // 
            this.replaceButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            // Replace closes with OK, Ignore with Ignore and Cancel with Cancel. These three
            // results are how the choice is told apart.
            this.replaceButton.Location = new System.Drawing.Point(87, 109);
            this.replaceButton.Name = "replaceButton";
            this.replaceButton.Size = new System.Drawing.Size(75, 23);
            this.replaceButton.TabIndex = 2;
            this.replaceButton.Text = "Replace";
            this.replaceButton.UseVisualStyleBackColor = true;
            // 
            // ignoreButton
            // 
            this.ignoreButton.DialogResult = System.Windows.Forms.DialogResult.Ignore;
            this.ignoreButton.Location = new System.Drawing.Point(168, 109);
            this.ignoreButton.Name = "ignoreButton";
            this.ignoreButton.Size = new System.Drawing.Size(75, 23);
            this.ignoreButton.TabIndex = 3;
            this.ignoreButton.Text = "Ignore";
            this.ignoreButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(249, 109);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // ReplaceQuestionDialog
            // 
            this.AcceptButton = this.cancelButton;
            // Cancel is also the AcceptButton, so both Enter and Esc resolve to Cancel, and
            // content is replaced only by clicking Replace.
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(336, 144);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.ignoreButton);
            this.Controls.Add(this.replaceButton);
            this.Controls.Add(this.repeatCheckBox);
            this.Controls.Add(this.questionLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "ReplaceQuestionDialog";
            // This text is replaced by the resource string on Load.
            this.Text = "Replace Content";
            this.Load += new System.EventHandler(this.RepelaceQuestionDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

	}
}
