/*
 * Base for toolbars of command-bound buttons and combo boxes that follow the current document. As
 * in the menus, the constructor subscribes to the application presenter's document-change event,
 * then calls createCommand, create and Update in that order. New buttons take m_displayStyle when
 * they are created. Changing DisplayStyle later goes through the subclass's updateDisplayStyle,
 * which can push the style onto existing items with the array helper. Shortcuts are not bound to
 * keys: addShortcutKeyData appends " (keys)" to a button's tooltip, and ClickButton finds the
 * button by that suffix and runs its command.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace PDFDocumentComponents
{
    public abstract class UIToolbar
    {
        #region property
        public ToolStripItemDisplayStyle DisplayStyle
        {
            get
            {
                return m_displayStyle;
            }
            // Equal values return early, so updateDisplayStyle runs only when the style really
            // changes.
            set
            {
                if (m_displayStyle == value)
                {
                    return;
                }
                m_displayStyle = value;
                updateDisplayStyle();
            }
        }

        public DocumentPresenter DocumentPresenter
        {
            // Write-only; only a different presenter triggers Update.
            set
            {
                if (m_docPresenter == value)
                {
                    return;
                }
                m_docPresenter = value;
                Update();
            }
        }
        #endregion

        #region abstract
        public abstract void Update();

        public abstract void CheckItemsStates();

        protected abstract void updateDisplayStyle();

        protected abstract void clickButton(string shortcut);

        protected abstract void createCommand();

        protected abstract void create();
        #endregion

        #region constructor
        /// <summary>
        /// createCommand, create and Update are abstract and run here, before the subclass
        /// constructor body, so they can rely only on fields with initializers. Buttons built in
        /// create get the default Image style, because no caller can set DisplayStyle before this
        /// point.
        /// </summary>
        protected UIToolbar(MainAppPresenter appPresenter)
        {
            setAppPresenter(appPresenter);
            createCommand();
            create();
            Update();
        }
        #endregion

        #region public method
        public void ClickButton(string shortcut)
        {
            clickButton(shortcut);
        }
        #endregion

        #region protectrd method

        /// <summary>
        /// Only items implementing IMyToolStripItem are refreshed; separators and plain items are
        /// skipped. Unlike the menu version, this does not descend into sub-items.
        /// </summary>
        protected void checkItemState(ToolStripItem[] items)
        {
            for (int i = 0; i < items.Length; i++)
            {
                if (items[i] is IMyToolStripItem)
                {
                    (items[i] as IMyToolStripItem).CheckStates();
                }
            }
        }

        /// <summary>
        /// A null presenter throws, and passing the same presenter returns early to avoid a double
        /// subscription. The old presenter's handler is removed before the new one is attached.
        /// </summary>
        protected void setAppPresenter(MainAppPresenter appPresenter)
        {
            if (appPresenter == null)
            {
                throw new ArgumentNullException("appPresenter");
            }
            if (m_appPresenter == appPresenter)
            {
                return;
            }
            if (m_appPresenter != null)
            {
                m_appPresenter.OnDocumentChanged -= new EventHandler(m_form_OnDocumentChanged);
            }
            m_appPresenter = appPresenter;
            if (m_appPresenter != null)
            {
                m_appPresenter.OnDocumentChanged += new EventHandler(m_form_OnDocumentChanged);
            }
        }

        protected virtual void m_form_OnDocumentChanged(object sender, EventArgs e)
        {

        }

        protected void updateDisplayStyle(ToolStripItem[] items)
        {
            for (int i = 0; i < items.Length; i++)
            {
                items[i].DisplayStyle = m_displayStyle;
            }
        }

        /// <summary>
        /// Matching is by tooltip suffix. Example: a button created with text "Save" and given
        /// addShortcutKeyData(button, "Ctrl+S") has the tooltip "Save (Ctrl+S)".
        /// ClickButton("Ctrl+S") builds " (Ctrl+S)", which that tooltip ends with. A null array
        /// does nothing.
        /// </summary>
        protected void clickButton(string shortcut, ToolStripItem[] items)
        {
            if (items == null)
                return;
            string shortcutString = " (" + shortcut + ")";
            for (int i = 0; i < items.Length; i++)
            {
                if (items[i] is MyToolStripButton)
                {
                    MyToolStripButton myToolStripButton = items[i] as MyToolStripButton;
                    // The first matching button ends the search even when its command is null or
                    // disabled, so a later button with the same suffix is never tried.
                    if (myToolStripButton.ToolTipText.EndsWith(shortcutString))
                    {
                        Command command = myToolStripButton.Command;
                        if (command != null && command.Enabled)
                        {
                            command.ExecuteOnClick();
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// The tooltip starts as the plain text, and addShortcutKeyData extends it later.
        /// ImageAboveText matters only when the display style shows both image and text.
        /// </summary>
        protected MyToolStripButton createMyToolStripButton(string text, Command command)
        {
            MyToolStripButton myToolStripButton = new MyToolStripButton();

            myToolStripButton.DisplayStyle = m_displayStyle;
            myToolStripButton.TextImageRelation = TextImageRelation.ImageAboveText;
            myToolStripButton.Text = text;
            myToolStripButton.ToolTipText = text;
            myToolStripButton.Command = command;

            return myToolStripButton;
        }

        protected MyToolStripButton createMyToolStripButton(string text, string imageName, Command command)
        {
            MyToolStripButton myToolStripButton = new MyToolStripButton();
            
            myToolStripButton.DisplayStyle = m_displayStyle;
            myToolStripButton.TextImageRelation = TextImageRelation.ImageAboveText;
            myToolStripButton.ImageKey = imageName;
            myToolStripButton.ImageTransparentColor = Color.Silver;
            // ImageScaling None draws the image at its own size instead of scaling it to the
            // strip's image size.
            myToolStripButton.ImageScaling = ToolStripItemImageScaling.None;
            myToolStripButton.Margin = new Padding(1, 1, 2, 2);
            myToolStripButton.Text = text;
            myToolStripButton.ToolTipText = text;
            myToolStripButton.Command = command;

            return myToolStripButton;
        }

        /// <summary>
        /// Resets the tooltip to the bare text, which drops any " (keys)" suffix. Call
        /// addShortcutKeyData again afterwards, or ClickButton will no longer find this button.
        /// </summary>
        protected void setTextMyToolStripButton(MyToolStripButton myToolStripButton, string text)
        {
            myToolStripButton.Text = text;
            myToolStripButton.ToolTipText = text;
        }

        /// <summary>
        /// Command is assigned before Populate is called; every combo-box factory below keeps this
        /// order.
        /// </summary>
        protected MyToolStripComboBox createMyToolStripComboBox(string text, Command command)
        {
            MyToolStripComboBox myToolStripComboBox = new MyToolStripComboBox();
            
            myToolStripComboBox.ToolTipText = text;
            myToolStripComboBox.Command = command;
            myToolStripComboBox.Populate();

            return myToolStripComboBox;
        }

        protected MyToolStripComboBoxForZoom createMyToolStripComboBoxForZoom(string text, Command command)
        {
            MyToolStripComboBoxForZoom myToolStripComboBoxForZoom = new MyToolStripComboBoxForZoom();

            myToolStripComboBoxForZoom.ToolTipText = text;
            myToolStripComboBoxForZoom.Command = command;
            myToolStripComboBoxForZoom.Populate();

            return myToolStripComboBoxForZoom;
        }

        protected MyToolStripComboBoxForLineWidth createMyToolStripComboBoxForLineWidth(string text, Command command)
        {
            MyToolStripComboBoxForLineWidth myToolStripComboBoxForLineWidth = new MyToolStripComboBoxForLineWidth();

            myToolStripComboBoxForLineWidth.ToolTipText = text;
            myToolStripComboBoxForLineWidth.Command = command;
            myToolStripComboBoxForLineWidth.Populate();

            return myToolStripComboBoxForLineWidth;
        }

        protected MyToolStripComboBoxForFontSize createMyToolStripComboBoxForFontSize(string text, Command command)
        {
            MyToolStripComboBoxForFontSize myToolStripComboBoxForFontSize = new MyToolStripComboBoxForFontSize();

            myToolStripComboBoxForFontSize.ToolTipText = text;
            myToolStripComboBoxForFontSize.Command = command;
            myToolStripComboBoxForFontSize.Populate();

            return myToolStripComboBoxForFontSize;
        }
        protected MyToolStripComboBoxForGroupName createMyToolStripComboBoxForGroupName(string text, Command command)
        {
            MyToolStripComboBoxForGroupName myToolStripComboBoxForGroupName = new MyToolStripComboBoxForGroupName();

            myToolStripComboBoxForGroupName.ToolTipText = text;
            myToolStripComboBoxForGroupName.Command = command;
            myToolStripComboBoxForGroupName.Populate();

            return myToolStripComboBoxForGroupName;
        }
        protected ToolStripSeparator createToolStripSeparator()
        {
            ToolStripSeparator iten = new ToolStripSeparator();
            return iten;
        }

        protected void addShortcutKeyData(MyToolStripButton myToolStripButton, string shortcutKeyDisplayString)
        {
            // Appends to the current tooltip, so calling it twice gives two suffixes, e.g. "Save
            // (Ctrl+S) (Ctrl+S)"; ClickButton then matches only the last one.
            myToolStripButton.ToolTipText = myToolStripButton.ToolTipText + " (" + shortcutKeyDisplayString + ")";
        }

        #endregion

        #region protected fields
        protected bool m_created = false;
        protected DocumentPresenter m_docPresenter;
        protected MainAppPresenter m_appPresenter;
        #endregion
        /// <summary>
        /// Default style picked up by buttons built in create, unless the subclass changes this
        /// field first.
        /// </summary>
        protected ToolStripItemDisplayStyle m_displayStyle = ToolStripItemDisplayStyle.Image;
    }
}
