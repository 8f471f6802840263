using System;

using System.Windows.Forms;
using System.Drawing;

using PDFDocumentComponents;

namespace PDFMaker
{
	/// <summary>
	/// Represents implementation of the UI toolbar.
	/// </summary>
	internal abstract class UIToolbar
	{
		#region Construction and destruction

		/// <summary>
		/// Commands are created before items because create() builds buttons that take those
		/// commands.
		/// </summary>
		protected UIToolbar()
		{
			createCommand();
			create();
		}

		#endregion

		#region Properties

		public ToolStripItem[] Items
		{
			get
			{
				return m_items;
			}
		}

		private ToolStripItemDisplayStyle m_displayStyle = ToolStripItemDisplayStyle.Image;

		public ToolStripItemDisplayStyle DisplayStyle
		{
			get
			{
				return m_displayStyle;
			}
			set
			{
				// Setting the same style again skips the loop over every item.
				if (m_displayStyle == value) return;

				m_displayStyle = value;

				if (null != Items)
				{
					for (int i = 0; i < Items.Length; i++)
						Items[i].DisplayStyle = m_displayStyle;
				}
			}
		}

		#endregion

		#region Methods

		// Updates the toolbar according to the current state of UIElements.
		public abstract void Update();

		/// <summary>
		/// Clicks the particular button by shortcut.
		/// This method is here just for covering button click bug.
		/// </summary>
		/// <param name="shortcut">Defines whic button has to be clicked</param>
		public void ClickButton(string shortcut)
		{
			// Nothing to click.
			if (null == m_items) return;

			// Buttons are matched by the " (key)" suffix that addShortcutKeyData appends to
			// tooltips, e.g. shortcut "F1" matches a tooltip ending in " (F1)".
			string toolTipTextEnding = " (" + shortcut + ")";
			for (int i = 0; i < m_items.Length; i++)
			{
				// Only for buttons.
				if (m_items[i] is MyToolStripButton) 
				{
					MyToolStripButton button = m_items[i] as MyToolStripButton;
					// Imitating "Alt+1".
					if (button.ToolTipText.EndsWith(toolTipTextEnding))
					{
						Command command = button.Command;
						// Only for commands that are not null, enabled.
						if (null != command && command.Enabled)
						{
							command.ExecuteOnClick();
						}
						// Stops at the first matching button even if its command is null or
						// disabled, so later buttons with the same suffix are never tried.
						return;
					}
				}
			}
		}

		#endregion

		#region Custom protected methods

		/// <summary>
		/// Create command.
		/// </summary>
		protected abstract void createCommand();

		/// <summary>
		/// Create toolbar items.
		/// </summary>
		protected abstract void create();

		/// <summary>
		/// Create and initiate custom tool strip button.
		/// Text as image.
		/// </summary>
		protected MyToolStripButton createMyToolStripButton(string text, Command command)
		{
			MyToolStripButton button = new MyToolStripButton();
			// Takes the toolbar's current style, so buttons created after a DisplayStyle change
			// still match it.
			button.DisplayStyle = m_displayStyle;
			button.TextImageRelation = TextImageRelation.ImageAboveText;
			button.Text = text;
			button.ToolTipText = text;
			button.Command = command;

			return button;
		}

		/// <summary>
		/// Create and initiate custom tool strip button.
		/// From image.
		/// </summary>
		protected MyToolStripButton createMyToolStripButton(string text, string imageName, Command command)
		{
			MyToolStripButton button = new MyToolStripButton();
			button.DisplayStyle = m_displayStyle;
			button.TextImageRelation = TextImageRelation.ImageAboveText;
			button.ImageKey = imageName;
			// Silver pixels in button images are drawn as transparent.
			button.ImageTransparentColor = Color.Silver;
			button.ImageScaling = ToolStripItemImageScaling.None;
			button.Margin = new Padding(1, 1, 2, 2);
			button.Text = text;
			button.ToolTipText = text;
			button.Command = command;

			return button;
		}

		protected void setTextMyToolStripButton(MyToolStripButton myToolStripButton, string text)
		{
			myToolStripButton.Text = text;
			myToolStripButton.ToolTipText = text;
		}

		/// <summary>
		/// Create and initiate custom tool strip comboBox.
		/// </summary>
		protected MyToolStripComboBox createMyToolStripComboBox(string text, Command command)
		{
			MyToolStripComboBox combo = new MyToolStripComboBox();
			combo.ToolTipText = text;
			combo.Command = command;
			
			// Populate runs after Command is set, in case filling the list depends on the command.
			combo.Populate();

			return combo;
		}

		protected MyToolStripComboBoxForZoom createMyToolStripComboBoxForZoom(string text, Command command)
		{
			MyToolStripComboBoxForZoom combo = new MyToolStripComboBoxForZoom();
			combo.ToolTipText = text;
			combo.Command = command;
			
			combo.Populate();

			return combo;
		}

		protected MyToolStripComboBoxForLineWidth createMyToolStripComboBoxForLineWidth(string text, Command command)
		{
			MyToolStripComboBoxForLineWidth combo = new MyToolStripComboBoxForLineWidth();
			combo.ToolTipText = text;
			combo.Command = command;
			
			combo.Populate();

			return combo;
		}

		protected MyToolStripComboBoxForFontSize createMyToolStripComboBoxForFontSize(string text, Command command)
		{
			MyToolStripComboBoxForFontSize combo = new MyToolStripComboBoxForFontSize();
			combo.ToolTipText = text;
			combo.Command = command;
			
			combo.Populate();

			return combo;
		}

		protected MyToolStripComboBoxForGroupName createMyToolStripComboBoxForGroupName(string text, Command command)
		{
			MyToolStripComboBoxForGroupName combo = new MyToolStripComboBoxForGroupName();
			combo.ToolTipText = text;
			combo.Command = command;
			
			combo.Populate();

			return combo;
		}

		/// <summary>
		/// Create tool strip separator.
		/// </summary>
		protected ToolStripSeparator createToolStripSeparator()
		{
			ToolStripSeparator separator = new ToolStripSeparator();

			return separator;
		}

		/// <summary>
		/// If shortcut key defined, it adds to the tool tip text.
		/// </summary>
		/// <param name="shortcutKeyDisplayString">"Key" like "F1".</param>
		protected void addShortcutKeyData(MyToolStripButton myToolStripButton, string shortcutKeyDisplayString)
		{
			// This suffix is what ClickButton searches for; changing the format breaks shortcut
			// clicks.
			myToolStripButton.ToolTipText += " (" + shortcutKeyDisplayString + ")";
		}

		#endregion

		protected ToolStripItem[] m_items;
	}
}
