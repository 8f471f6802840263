using System.Windows.Forms;

namespace PDFDocumentComponents
{
	class MyMenuStrip : MenuStrip
	{
		/// <summary>
		/// This is the message value of WM_MOUSEACTIVATE.
		/// </summary>
		private const int WM_MOUSEACTIVE = 0x0021;

		public MyMenuStrip()
			: base()
		{
		}

		protected override void WndProc(ref Message m)
		{
			// Clicking the strip first takes focus for the whole menu strip.
			if (m.Msg == WM_MOUSEACTIVE)
			{
				// On WM_MOUSEACTIVATE, set focus to the whole MenuStrip.
				this.Focus();
			}

			base.WndProc(ref m);
		}

	}
}
