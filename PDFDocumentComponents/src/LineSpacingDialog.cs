/*
 * A small dialog for picking or typing a line spacing from 0 to 100. On load it fills the combo
 * box with 0 to 19 and shows the current LineSpacingValue. Each text change enables OK only for a
 * parseable value in range, and clicking OK stores that value. Cancel has no handler, so the
 * stored value stays as it was.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using PDFDocumentComponents.Properties;

namespace PDFDocumentComponents
{
	public class LineSpacingDialog : Form
	{
		#region Variables

		private Button okButton;
		private Button cancelButton;

		private ComboBox comboBox1;

		private float m_lineSpacing = 0;

		private IContainer components;

		#endregion


		#region Constructor

		public LineSpacingDialog()
		{
			this.InitializeComponent();
		}

		#endregion


		#region Properties
		public float LineSpacingValue
		{
			get
			{
				return m_lineSpacing;
			}
			set
			{
				// Uses the same inclusive 0 to 100 range that the text checks apply.
				if (value < 0 || value > 100.0)
				{
					throw new System.ArgumentOutOfRangeException("LineSpacing");
				}
				
				m_lineSpacing =  value;
			}	
		}

		#endregion


		#region Events

		private void Form_Load(object sender, EventArgs e)
		{
			this.Text = Resource.LINESPACING;
			okButton.Text = Resource.OK;
			cancelButton.Text = Resource.CANCEL;

			// Initialize Combobox
			for (int i = 0; i <= 19; i++)
			{
				// These are only suggestions; the text can be any number up to 100, including
				// fractions such as 1.5.
				comboBox1.Items.Add(i.ToString());
			}

			//initialize Combobox Value.
			updateData();
		}

		private void updateData()
		{
			comboBox1.Text = m_lineSpacing.ToString();
		}


		// Get Value by keystroke event for Combobox.
		void comboBox1_TextChanged(object sender, EventArgs e)
		{
			float value = 0;
			if (String.IsNullOrEmpty(comboBox1.Text))
			{
				// Empty text counts as 0, so clearing the box keeps OK enabled.
				value = 0;
			}
			else if (!Single.TryParse(comboBox1.Text, out value))
			{
				// TryParse uses the current culture, so the decimal separator depends on the
				// locale.
				okButton.Enabled = false;
				return;
			}

			if (value < 0 || value > 100.0)
			{
				okButton.Enabled = false;
				return;
			}

			okButton.Enabled = true;
		}

		void okButton_Click(object sender, EventArgs e)
		{
			float value = 0;
			if (String.IsNullOrEmpty(comboBox1.Text))
			{
				value = 0;
			}
			else if (!Single.TryParse(comboBox1.Text, out value))
			{
				// Invalid text leaves m_lineSpacing unchanged and puts the stored value back in
				// the box.
				updateData();
				return;
			}

			if (value < 0 || value > 100.0)
			{
				updateData();
				return;
			}

			m_lineSpacing = value;
		}

		#endregion


		#region Dispose

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion


		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();

			//okButton
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(10, 63);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 1;
			this.okButton.Text = "OK";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new EventHandler(this.okButton_Click);

			//cancelButton
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(91, 63);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(73, 23);
			this.cancelButton.TabIndex = 2;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.UseVisualStyleBackColor = true;

			//comboBox1
			this.comboBox1.FormattingEnabled = true;
			this.comboBox1.Location = new System.Drawing.Point(10, 21);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(154, 21);
			this.comboBox1.TabIndex = 3;
			this.comboBox1.TextChanged += new EventHandler(this.comboBox1_TextChanged);

			//Form
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(170, 96);
			this.Controls.Add(this.comboBox1);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "LineSpacingDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Line spacing";

			this.Load += new EventHandler(this.Form_Load);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
