/*
 * Toolbar menu command that toggles a ToolbarCustomization between text-only buttons and
 * image-only buttons. The setter keeps one DisplayStyleChanged subscription on the current
 * customization and recomputes Enabled and Checked. The command is disabled while none is
 * assigned. Execute flips Checked, applies Text or Image to match and asks the customization's
 * MainForm to refresh the toolbar.
 */
namespace PDFMaker
{
    using System;
    using System.Windows.Forms;
    using PDFDocumentComponents;

    public class ChangeDisplayStyleTextCommand : Command
    {
        private ToolbarCustomization m_toolbarCustomization;

        public ChangeDisplayStyleTextCommand() 
            :base()
        {
            // Starts disabled because the customization field is still null here.
            checkEnableState();
        }

        public ToolbarCustomization ToolbarCustomization
        {
            set
            {
                // Same object again: nothing to move or recompute.
                if (m_toolbarCustomization == value)
                    return;

                if (null != m_toolbarCustomization)
                {
                    // Unsubscribing from the outgoing object prevents stale events from changing
                    // this command's state.
                    m_toolbarCustomization.DisplayStyleChanged -= new EventHandler(m_toolbarCustomization_DisplayStyleChanged);
                }

                m_toolbarCustomization = value;

                if (null != m_toolbarCustomization)
                {
                    m_toolbarCustomization.DisplayStyleChanged += new EventHandler(m_toolbarCustomization_DisplayStyleChanged);
                }

                checkEnableState();
                // Both Enabled and Checked depend on the new value, so both are refreshed after
                // the swap.
                checkCheckState();
            }
        }

        public override void Execute(bool addToHistory)
        {
            changeDisplayStyle();
        }

        public override void UnExecute()
        {
        }

        public override bool Reversible()
        {
            return false;
        }

        protected override void checkEnableState()
        {
            if (null == m_toolbarCustomization)
            {
                Enabled = false;
            }
            else
                Enabled = true;
        }

        protected override void checkCheckState()
        {
            if (null != m_toolbarCustomization)
            {
                // Checked means the style is exactly Text. Image and ImageAndText both read as
                // unchecked.
                Checked = (m_toolbarCustomization.DisplayStyle == ToolStripItemDisplayStyle.Text);
            }
            else
            {
                Checked = false;
            }
        }

        private void changeDisplayStyle()
        {
            // Toggle rule: from unchecked this applies Text, and from checked it applies Image,
            // not ImageAndText. It requires an assigned customization because it dereferences it
            // without a check.
            Checked = !Checked;
            if (Checked)
            {
                m_toolbarCustomization.DisplayStyle = ToolStripItemDisplayStyle.Text;
            }
            else
            {
                m_toolbarCustomization.DisplayStyle = ToolStripItemDisplayStyle.Image;
            }

            updateParentForm();
        }


        private void updateParentForm()
        {
            // The form is optional. When it is null the style change stands but no toolbar redraw
            // is requested.
            MainForm parent = m_toolbarCustomization.Form;

            if (null != parent)
            {
                parent.UpdateToolbarDisplayStyle();
            }
        }

        /// <summary>
        /// Re-evaluates the check mark whenever the customization reports a display style change,
        /// whichever command caused it.
        /// </summary>
        private void m_toolbarCustomization_DisplayStyleChanged(object sender, EventArgs e)
        {
            checkEnableState();
            checkCheckState();
        }
    }
}
