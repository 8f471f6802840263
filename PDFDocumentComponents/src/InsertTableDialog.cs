/*
 * Holds a small dialog that asks for a table's row and column counts, each starting at 3. Each
 * text box's change handler takes only whole numbers from 1 to 99 and otherwise puts back the last
 * accepted value, so Rows and Columns always stay in that range.
 */
using System;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
	public partial class InsertTableDialog : Form
	{
		private int rows = 3;
		private int columns = 3;

		public InsertTableDialog()
		{
			InitializeComponent();
		}

		public int Rows
		{
			get { return rows; }
		}

		public int Columns
		{
			get { return columns; }
		}

		private void InsertTableDialog_Load(object sender, EventArgs e)
		{
			this.Text = PDFDocumentComponents.Properties.Resource.INSERTTABLE;
			okButton.Text = PDFDocumentComponents.Properties.Resource.OK;
			cancelButton.Text = PDFDocumentComponents.Properties.Resource.CANCEL;
			label1.Text = PDFDocumentComponents.Properties.Resource.ROWS;
			label2.Text = PDFDocumentComponents.Properties.Resource.COLUMNS;
		}

		private void textBoxRows_TextChanged(object sender, EventArgs e)
		{
			int r = 0;
			// Text that is empty or not a number is replaced by the last accepted count, so the
			// box cannot be left blank. Setting the text fires this handler again, and that value
			// then passes both checks.
			if (!int.TryParse(textBox1.Text, out r))
			{
				textBox1.Text = rows.ToString();
				return;
			}
			// For example, with rows at 12, typing a 0 to make "120" puts "12" back.
			if (r <= 0 || r > 99)
			{
				textBox1.Text = rows.ToString();
				return;
			}
			rows = r;
		}

		private void textBoxColumns_TextChanged(object sender, EventArgs e)
		{
			int c = 0;
			if (!int.TryParse(textBox2.Text, out c))
			{
				textBox2.Text = columns.ToString();
				return;
			}
			if (c <= 0 || c > 99)
			{
				textBox2.Text = columns.ToString();
				return;
			}
			columns = c;
		}
	}
}
