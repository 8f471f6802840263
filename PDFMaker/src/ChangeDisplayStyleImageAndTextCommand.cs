/*
 * Toolbar menu command that switches a ToolbarCustomization between image-and-text buttons and
 * image-only buttons. A ToolbarCustomization must be assigned first. Its setter subscribes to the
 * object's DisplayStyleChanged event, and the command stays disabled and unchecked while none is
 * set. Execute toggles Checked, writes the matching DisplayStyle and then asks the customization's
 * MainForm to refresh the toolbar.
 */
namespace PDFMaker
{
    using System;
    using System.Windows.Forms;
    using PDFDocumentComponents;

    public class ChangeDisplayStyleImageAndTextCommand : Command
    {
        private ToolbarCustomization m_toolbarCustomization;

        public ChangeDisplayStyleImageAndTextCommand() 
            :base()
        {
            // No customization is assigned yet, so this leaves the command disabled until the
            // setter runs.
            checkEnableState();
        }

        public ToolbarCustomization ToolbarCustomization
        {
            set
            {
                // Assigning the same object again returns early, which also avoids detaching and
                // reattaching the handler.
                if (m_toolbarCustomization == value)
                    return;

                if (null != m_toolbarCustomization)
                {
                    // Detaching from the previous object stops its later style changes from
                    // updating this command's check mark.
                    m_toolbarCustomization.DisplayStyleChanged -= new EventHandler(m_toolbarCustomization_DisplayStyleChanged);
                }

                m_toolbarCustomization = value;

                if (null != m_toolbarCustomization)
                {
                    m_toolbarCustomization.DisplayStyleChanged += new EventHandler(m_toolbarCustomization_DisplayStyleChanged);
                }

                // Both states are recomputed because the new value may be null or may already use
                // image-and-text.
                checkEnableState();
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
                Checked = (m_toolbarCustomization.DisplayStyle == ToolStripItemDisplayStyle.ImageAndText);
            }
            else
            {
                Checked = false;
            }
        }

        private void changeDisplayStyle()
        {
            // Checked is flipped first and then picks the style, so unchecking falls back to
            // Image, not Text. Execute may only run while Enabled, because a null customization
            // throws below.
            Checked = !Checked;
            if (Checked)
            {
                m_toolbarCustomization.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            }
            else
            {
                m_toolbarCustomization.DisplayStyle = ToolStripItemDisplayStyle.Image;
            }

            updateParentForm();
        }


        private void updateParentForm()
        {
            // Form may be null, in which case the style is still changed but no toolbar is
            // refreshed.
            MainForm parent = m_toolbarCustomization.Form;

            if (null != parent)
            {
                parent.UpdateToolbarDisplayStyle();
            }
        }

        /// <summary>
        /// Re-reading the style here keeps Checked in line with any DisplayStyle change that raises
        /// this event, not only changes made by Execute.
        /// </summary>
        private void m_toolbarCustomization_DisplayStyleChanged(object sender, EventArgs e)
        {
            checkEnableState();
            checkCheckState();
        }
    }
}
