/*
 * Provides the right-click menu for a selection of several size arrows, each of whose bodies must
 * be a SizeArrowBase. It follows the single-arrow menu: createCommand makes fixed-rotation
 * commands with angles 0 and 90 plus three alignment commands. specialCreate builds the colour,
 * rotation and align submenus. Update copies the presenter, the arrow list and per-arrow alignment
 * lists into the commands. Align item labels come from the first arrow's Angle, and the UIElements
 * setter subscribes to AngleChanged on every arrow, so rotating any of them relabels the items.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
	public class SizeArrowsContextMenu :
		ShapesContextMenu
	{
		private static SizeArrowsContextMenu instance;

		private MyToolStripMenuItem miAlignX;
		private MyToolStripMenuItem miAlignY;
		private ChangeFixedRotationSizeArrowsCommand cmdFixedRotationHorizontal;
		private ChangeFixedRotationSizeArrowsCommand cmdFixedRotationVertical;
		private ChangeAlignSizeArrowsCommand cmdAlignLeft;
		private ChangeAlignSizeArrowsCommand cmdAlignCenter;
		private ChangeAlignSizeArrowsCommand cmdAlignRight;


		public SizeArrowsContextMenu(MainAppPresenter appPresenter)
			: base(appPresenter) { }

		public override List<UIElement> UIElements
		{
			get
			{
				return base.UIElements;
			}
			set
			{
				// Every element is checked before any handler is touched. One invalid element
				// throws and leaves the current list and subscriptions as they were.
				if (value != null)
				{
					for (int i = 0; i < value.Count; i++)
					{
						if (!(value[i].Body is SizeArrowBase))
						{
							throw new System.ArgumentException("not valid type");
						}
					}
				}
				// Detach from each arrow in the old list, then attach to each arrow in the new
				// list after the base setter, so arrows leaving the selection no longer relabel
				// the menu.
				if ((m_elements != null) && (m_elements.Count != 0))
				{
					for (int i = 0; i < m_elements.Count; i++)
					{
						(m_elements[i].Body as SizeArrowBase).AngleChanged -= new System.EventHandler(SizeArrowsContextMenu_AngleChanged);
					}
				}

				base.UIElements = value;

				if ((m_elements != null) && (m_elements.Count != 0))
				{
					for (int i = 0; i < m_elements.Count; i++)
					{
						(m_elements[i].Body as SizeArrowBase).AngleChanged += new System.EventHandler(SizeArrowsContextMenu_AngleChanged);
					}
				}
			}
		}

		/// <summary>
		/// Only the first call's appPresenter is used; later calls return the same menu.
		/// </summary>
		public static UIElementsContextMenu Instance(MainAppPresenter appPresenter)
		{
			if (instance == null)
			{
				instance = new SizeArrowsContextMenu(appPresenter);
			}
			return instance;
		}

		public override void Update()
		{
			if (m_items == null) { return; }

			base.Update();
			upDateDocumentPresenter();
			// As in the single-arrow menu, the items are relabelled here as well as on AngleChanged.
			upDateMenuItemTexts();
			// Unlike in the single-arrow menu, upDateUIElements here only assigns the arrow list
			// and does no relabelling.
			upDateUIElements();
			upDateAligns();
		}

		protected override void createCommand()
		{
			base.createCommand();

			// Angles 0 and 90, as in the single-arrow menu; each command receives the whole arrow
			// list rather than one arrow.
			cmdFixedRotationHorizontal = new ChangeFixedRotationSizeArrowsCommand();
			cmdFixedRotationHorizontal.Angle = 0;
			cmdFixedRotationVertical = new ChangeFixedRotationSizeArrowsCommand();
			cmdFixedRotationVertical.Angle = 90;
			cmdAlignLeft = new ChangeAlignSizeArrowsCommand();
			cmdAlignCenter = new ChangeAlignSizeArrowsCommand();
			cmdAlignRight = new ChangeAlignSizeArrowsCommand();
		}
		protected override ToolStripItem[] specialCreate()
		{
			return new ToolStripItem[] {
				createToolStripSeparator(),
				createColorToolStripMenuItem(),
				createToolStripSeparator(),
				createRotationToolStripMenuItem(),
				createAlignToolStripMenuItem()
		};
		}
		private void upDateDocumentPresenter()
		{
			cmdFixedRotationHorizontal.DocumentPresenter = m_docPresenter;
			cmdFixedRotationVertical.DocumentPresenter = m_docPresenter;
			cmdAlignLeft.DocumentPresenter = m_docPresenter;
			cmdAlignCenter.DocumentPresenter = m_docPresenter;
			cmdAlignRight.DocumentPresenter = m_docPresenter;
		}
		private void upDateUIElements()
		{
			cmdFixedRotationHorizontal.SArrows = m_elements;
			cmdFixedRotationVertical.SArrows = m_elements;
			cmdAlignLeft.SArrows = m_elements;
			cmdAlignCenter.SArrows = m_elements;
			cmdAlignRight.SArrows = m_elements;
		}
		private void upDateAligns()
		{
			// With no arrows, the Aligns lists are left as they were after the previous Update.
			if ((m_elements != null) && (m_elements.Count != 0))
			{
				cmdAlignLeft.Aligns = upDateAligns(AnchorStyles.Top);
				cmdAlignCenter.Aligns = upDateAligns(AnchorStyles.None);
				cmdAlignRight.Aligns = upDateAligns(AnchorStyles.Bottom);
			}
		}
		/// <summary>
		/// Builds one anchor per arrow, all equal. Example: three arrows and AnchorStyles.Top give
		/// [Top, Top, Top]. It is called only after the null and empty check above.
		/// </summary>
		private List<AnchorStyles> upDateAligns(AnchorStyles align)
		{
			List<AnchorStyles> aligns = new List<AnchorStyles>(m_elements.Count);
			for (int i = 0; i < m_elements.Count; i++)
			{
				// Inserting at index i into a list of length i appends.
				aligns.Insert(i, align);
			}
			return aligns;
		}

		private MyToolStripMenuItem createColorToolStripMenuItem()
		{
			MyToolStripMenuItem toolBlock = new MyToolStripMenuItem();
			toolBlock.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.createStrokeColorToolStripMenuItem(),
				this.createLineWidthToolStripMenuItem()});
			toolBlock.Text = Properties.Resource.COLOR;
			return toolBlock;
		}
		private MyToolStripMenuItem createRotationToolStripMenuItem()
		{
			MyToolStripMenuItem toolBlock = new MyToolStripMenuItem();
			toolBlock.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.createFixedRotationVerticalToolStripMenuItem(),
				this.createFixedRotationHorizontalToolStripMenuItem()});
			toolBlock.Text = Properties.Resource.ROTATION;
			return toolBlock;
		}
		/// <summary>
		/// The HORIZONTAL item runs the Angle 90 command and the VERTICAL item runs the Angle 0
		/// command, matching the single-arrow menu.
		/// </summary>
		private MyToolStripMenuItem createFixedRotationHorizontalToolStripMenuItem()
		{
			MyToolStripMenuItem toolBlock = createMyToolStripMenuItem(
				Properties.Resource.HORIZONTAL, cmdFixedRotationVertical);
			return toolBlock;
		}
		private MyToolStripMenuItem createFixedRotationVerticalToolStripMenuItem()
		{
			MyToolStripMenuItem toolBlock = createMyToolStripMenuItem(
				Properties.Resource.VERTICAL, cmdFixedRotationHorizontal);
			return toolBlock;
		}
		private MyToolStripMenuItem createAlignToolStripMenuItem()
		{
			MyToolStripMenuItem toolBlock = new MyToolStripMenuItem();
			toolBlock.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.createAlignToTopSizeArrowsToolStripMenuItem(),
				this.createAlignToCenterHorizontalSizeArrowsToolStripMenuItem(),
				this.createAlignToBottomSizeArrowsToolStripMenuItem()});
			toolBlock.Text = Properties.Resource.ALIGN;
			return toolBlock;
		}
		/// <summary>
		/// miAlignX and miAlignY keep the first and last align items so that upDateMenuItemTexts
		/// can relabel them later.
		/// </summary>
		private MyToolStripMenuItem createAlignToTopSizeArrowsToolStripMenuItem()
		{
			string text = getAlignToTopSizeArrowsToolStripMenuItemText();
			miAlignX = createMyToolStripMenuItem(text, cmdAlignLeft);
			return miAlignX;
		}
		private MyToolStripMenuItem createAlignToCenterHorizontalSizeArrowsToolStripMenuItem()
		{
			MyToolStripMenuItem toolBlock = createMyToolStripMenuItem(
				Properties.Resource.CENTER, cmdAlignCenter);
			return toolBlock;
		}
		private MyToolStripMenuItem createAlignToBottomSizeArrowsToolStripMenuItem()
		{
			string text = getAlignToBottomSizeArrowsToolStripMenuItemText();
			miAlignY = createMyToolStripMenuItem(text, cmdAlignRight);
			return miAlignY;
		}

		private void SizeArrowsContextMenu_AngleChanged(object sender, System.EventArgs e)
		{
			upDateMenuItemTexts();
		}
		private void upDateMenuItemTexts()
		{
			string text = getAlignToTopSizeArrowsToolStripMenuItemText();
			setTextMyToolStripMenuItem(miAlignX, text);

			text = getAlignToBottomSizeArrowsToolStripMenuItemText();
			setTextMyToolStripMenuItem(miAlignY, text);
		}
		/// <summary>
		/// Only the first arrow decides the label: TOP when its Angle is non-zero or the list is
		/// null or empty, LEFT when its Angle is 0. Example: arrows at 0 and 90, in that order,
		/// show LEFT.
		/// </summary>
		private string getAlignToTopSizeArrowsToolStripMenuItemText()
		{
			string text = Properties.Resource.TOP;
			if ((m_elements != null) && (m_elements.Count != 0))
			{
				if ((m_elements[0].Body as SizeArrowBase).Angle != 0)
				{
					text = Properties.Resource.TOP;
				}
				else
				{
					text = Properties.Resource.LEFT;
				}
			}
			return text;
		}
		/// <summary>
		/// Same rule for the last item: RIGHT when the first arrow's Angle is 0, otherwise BOTTOM.
		/// </summary>
		private string getAlignToBottomSizeArrowsToolStripMenuItemText()
		{
			string text = Properties.Resource.BOTTOM;
			if ((m_elements != null) && (m_elements.Count != 0))
			{
				if ((m_elements[0].Body as SizeArrowBase).Angle != 0)
				{
					text = Properties.Resource.BOTTOM;
				}
				else
				{
					text = Properties.Resource.RIGHT;
				}
			}
			return text;
		}	
	}
}
