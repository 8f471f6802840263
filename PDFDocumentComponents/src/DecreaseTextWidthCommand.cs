/*
 * Shrinks a text block element to the width its text needs, along whichever axis is horizontal for
 * its current rotation. The element's invalid rectangle is captured before and after the resize,
 * and a bordering-rect command and a parent page update follow.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
	public class DecreaseTextWidthCommand : ElementCommandWithSizeChanging
	{
		public DecreaseTextWidthCommand(): base()
		{
		}
		public UIElement Element
		{
			set
			{
				if ((value != null)&&(! (value.Body is TextBlockWithCarriage)))
				{
					throw new ArgumentException("not valid type");
				}
				m_element = value;
			}
		}


		public override void Execute(bool addToHistory)
		{
			if (!canContinue())
			{
				return;
			}
			BorderingRectChangedCommand command = new BorderingRectChangedCommand(m_element);
			command.DocumentPresenter = m_docPresenter;
			TextBlockWithCarriage body = m_element.Body as TextBlockWithCarriage;
			float width = body.ComputeOptimalWidth();
			SizeF newSize=body.Size;
			// Angle divided by 90 tells the axis: 0 or 180 gives 0 or 2, which is even, so Width
			// changes; 90 or 270 gives 1 or 3, so Height changes instead.
			if ((body.Angle / 90) % 2 == 0)
			{
				// A computed width of 1 is replaced by five times the minimum size parameter for
				// that axis.
				if (width == 1)
				{
					width = body.GetMinSizeParameterForWidth() * 5;
				}
				newSize = new SizeF(width, body.Size.Height);
			}
			else
			{
				if (width == 1)
				{
					width = body.GetMinSizeParameterForHeight() * 5;
				}
				newSize = new SizeF(body.Size.Width, width);
			}
			// Both rectangles are taken around the size change so that the old and new extents are
			// recorded.
			m_oldUnScaledInvalidRect = m_element.GetUnScaledInvalidRectForElement();
			body.Size = newSize;
			m_newUnScaledInvalidRect = m_element.GetUnScaledInvalidRectForElement();
			command.Execute();
			updateParentPage();
		}
		protected override void checkEnableState()
		{
			Enabled = m_element != null;
		}
	}
}
