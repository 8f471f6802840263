/*
 * ToolStrip that takes keyboard focus when it receives WM_MOUSEACTIVATE (0x0021), before default
 * message handling runs.
 */
using System.Windows.Forms;

namespace PDFDocumentComponents
{
	class MyToolStrip : ToolStrip
	{
		private const int WM_MOUSEACTIVE = 0x0021;

		public MyToolStrip()
			: base()
		{
		}

		protected override void WndProc(ref Message m)
		{
			if (m.Msg == WM_MOUSEACTIVE)
			{
				// On WM_MOUSEACTIVATE, set focus to the whole ToolStrip.
				this.Focus();
				// Focus is requested a second time if the first call left the strip unfocused.
				if (!Focused)
				{
					this.Focus();
				}
			}

			base.WndProc(ref m);
		}
	}
}
