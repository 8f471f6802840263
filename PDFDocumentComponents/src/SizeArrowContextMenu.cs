/*
 * Provides the right-click menu for a single size arrow, whose body must be a SizeArrowBase.
 * createCommand makes two fixed-rotation commands, with angles 0 and 90, and three alignment
 * commands. specialCreate builds the colour, rotation and align submenus bound to these commands.
 * Update copies the presenter, the arrow and the alignment anchors into the commands. The first
 * and last align items are relabelled from the arrow's Angle on every Update and again on each
 * AngleChanged event, which the UIElement setter subscribes to.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
	public class SizeArrowContextMenu :
		ShapeContextMenu
	{
		/// <summary>
		/// Lazily created shared menu returned by Instance.
		/// </summary>
		private static SizeArrowContextMenu instance;

		/// <summary>
		/// Kept so that upDateMenuItemTexts can relabel the first and last align items after they
		/// are built; they are assigned only when specialCreate builds the align submenu.
		/// </summary>
		private MyToolStripMenuItem miAlignX;
		private MyToolStripMenuItem miAlignY;
		private ChangeFixedRotationSizeArrowCommand cmdFixedRotationHorizontal;
		private ChangeFixedRotationSizeArrowCommand cmdFixedRotationVertical;
		private ChangeAlignSizeArrowCommand cmdAlignLeft;
		private ChangeAlignSizeArrowCommand cmdAlignCenter;
		private ChangeAlignSizeArrowCommand cmdAlignRight;


		public SizeArrowContextMenu(MainAppPresenter appPresenter)
			: base(appPresenter) { }

		public override UIElement UIElement
		{
			get
			{
				return base.UIElement;
			}
			set
			{
				// Null is allowed. A non-null element must have a SizeArrowBase body, otherwise
				// the setter throws before any handler changes.
				if ((value != null) && (!(value.Body is SizeArrowBase)))
				{
					throw new System.ArgumentException("not valid type");
				}
				// The AngleChanged handler moves from the element held before the base setter to
				// the one held after it, so only the current arrow relabels the menu.
				if (m_element != null)
				{
					(m_element.Body as SizeArrowBase).AngleChanged -= new System.EventHandler(SizeArrowContextMenu_AngleChanged);
				}

				base.UIElement = value;

				if (m_element != null)
				{
					(m_element.Body as SizeArrowBase).AngleChanged += new System.EventHandler(SizeArrowContextMenu_AngleChanged);
				}
			}
		}

		/// <summary>
		/// Only the first call's appPresenter is used; later calls return the same menu.
		/// </summary>
		public static UIElementContextMenu Instance(MainAppPresenter appPresenter)
		{
			if (instance == null)
			{
				instance = new SizeArrowContextMenu(appPresenter);
			}
			return instance;
		}

		public override void Update()
		{
			if (m_items == null) { return; }

			base.Update();
			upDateDocumentPresenter();
			// upDateUIElements also relabels the align items, so the labels match the arrow at
			// each Update.
			upDateUIElements();
			upDateAligns();
		}

		protected override void createCommand()
		{
			base.createCommand();

			// The two rotation commands differ only in Angle: 0 for one, 90 for the other.
			cmdFixedRotationHorizontal = new ChangeFixedRotationSizeArrowCommand();
			cmdFixedRotationHorizontal.Angle = 0;
			cmdFixedRotationVertical = new ChangeFixedRotationSizeArrowCommand();
			cmdFixedRotationVertical.Angle = 90;
			cmdAlignLeft = new ChangeAlignSizeArrowCommand();
			cmdAlignCenter = new ChangeAlignSizeArrowCommand();
			cmdAlignRight = new ChangeAlignSizeArrowCommand();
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
			cmdFixedRotationHorizontal.SArrow = m_element;
			cmdFixedRotationVertical.SArrow = m_element;
			cmdAlignLeft.SArrow = m_element;
			cmdAlignCenter.SArrow = m_element;
			cmdAlignRight.SArrow = m_element;

			upDateMenuItemTexts();
		}
		/// <summary>
		/// Anchor mapping: the first align item (cmdAlignLeft) uses Top, the centre item uses None,
		/// and the last item (cmdAlignRight) uses Bottom, whatever the labels read.
		/// </summary>
		private void upDateAligns()
		{
			cmdAlignLeft.Align = AnchorStyles.Top;
			cmdAlignCenter.Align = AnchorStyles.None;
			cmdAlignRight.Align = AnchorStyles.Bottom;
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
		/// The item labelled HORIZONTAL is bound to cmdFixedRotationVertical, whose Angle is 90.
		/// The VERTICAL item is bound to the Angle 0 command and comes first in the submenu.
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
				this.createAlignToTopSizeArrowToolStripMenuItem(),
				this.createAlignToCenterHorizontalSizeArrowToolStripMenuItem(),
				this.createAlignToBottomSizeArrowToolStripMenuItem()});
			toolBlock.Text = Properties.Resource.ALIGN;
			return toolBlock;
		}
		private MyToolStripMenuItem createAlignToTopSizeArrowToolStripMenuItem()
		{
			string text = getAlignToTopSizeArrowToolStripMenuItemText();
			miAlignX = createMyToolStripMenuItem(text, cmdAlignLeft);
			return miAlignX;
		}
		private MyToolStripMenuItem createAlignToCenterHorizontalSizeArrowToolStripMenuItem()
		{
			MyToolStripMenuItem toolBlock = createMyToolStripMenuItem(
				Properties.Resource.CENTER, cmdAlignCenter);
			return toolBlock;
		}
		private MyToolStripMenuItem createAlignToBottomSizeArrowToolStripMenuItem()
		{
			string text = getAlignToBottomSizeArrowToolStripMenuItemText();
			miAlignY = createMyToolStripMenuItem(text, cmdAlignRight);
			return miAlignY;
		}

		private void SizeArrowContextMenu_AngleChanged(object sender, System.EventArgs e)
		{
			upDateMenuItemTexts();
		}
		private void upDateMenuItemTexts()
		{
			string text = getAlignToTopSizeArrowToolStripMenuItemText();
			setTextMyToolStripMenuItem(miAlignX, text);

			text = getAlignToBottomSizeArrowToolStripMenuItemText();
			setTextMyToolStripMenuItem(miAlignY, text);
		}
		/// <summary>
		/// Label for the first align item: TOP when the arrow's Angle is non-zero or there is no
		/// element, LEFT when the Angle is 0. Example: an arrow at Angle 90 shows TOP, one at Angle
		/// 0 shows LEFT.
		/// </summary>
		private string getAlignToTopSizeArrowToolStripMenuItemText()
		{
			string text = Properties.Resource.TOP;
			if (m_element != null)
			{
				if ((m_element.Body as SizeArrowBase).Angle != 0)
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
		/// Mirror of the top label: BOTTOM for a non-zero Angle or no element, RIGHT for Angle 0.
		/// </summary>
		private string getAlignToBottomSizeArrowToolStripMenuItemText()
		{
			string text = Properties.Resource.BOTTOM;
			if (m_element != null)
			{
				if ((m_element.Body as SizeArrowBase).Angle != 0)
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
