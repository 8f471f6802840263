using System.Windows.Forms;
using System.Drawing;

namespace PDFDocumentComponents
{
	public class MyFlowLayoutPanel : FlowLayoutPanel
	{
		
		#region constructors

		public MyFlowLayoutPanel() : base()
		{}

		#endregion

		#region override protected methods

		/// <summary>
		///  Generates a scroll to control event if needed.
		/// </summary>
		/// <param name="activeControl"></param>
		/// <returns>the resulting scroll position</returns>
		protected override Point ScrollToControl(Control activeControl)
		{
			if (activeControl == null)
				return this.AutoScrollPosition;

			Point desiredPosition = base.ScrollToControl(activeControl);
			int Height = this.ClientRectangle.Height;
			// The control's bounds in this control's client coordinates, its edges measured back
			// from AutoScrollPosition.Y.
			Rectangle bounds = this.RectangleToClient(activeControl.Parent.RectangleToScreen(activeControl.Bounds));
			int Ypos = this.AutoScrollPosition.Y - bounds.Bottom;
			int YposUp = this.AutoScrollPosition.Y - bounds.Top;
			// If the control's top or bottom already lies inside the visible band, the scroll
			// position stays put, which avoids jumping on focus.
			if ((this.AutoScrollPosition.Y - Height) <= Ypos && Ypos <= this.AutoScrollPosition.Y ||
				(this.AutoScrollPosition.Y - Height) <= YposUp && YposUp <= this.AutoScrollPosition.Y)
				return this.AutoScrollPosition;

			// Otherwise it scrolls by whole client heights. With an offset of 450 and a height of
			// 200, NPos is 2, so the view moves 400 pixels. AutoScrollPosition is negative, hence
			// the negation.
			int NPos = (this.AutoScrollPosition.Y - desiredPosition.Y)/Height;
			// A control wholly above or below by less than a height gets the base position.
			if (NPos == 0 && (bounds.Bottom < 0 || bounds.Top > Height))
				return desiredPosition;
			Point tmp = Point.Empty;
			tmp -= new Size(this.AutoScrollPosition.X, this.AutoScrollPosition.Y);
			tmp += new Size(0, NPos*Height);
			this.AutoScrollPosition = tmp;
			return this.AutoScrollPosition;
  
		}

		#endregion

		#region public methods

		public void ScrollControlIntoViewEx(Control activeControl)
		{
			this.ScrollControlIntoView(activeControl);
		}


        #endregion
	}
}
