/*
 * Toolbar menu command that puts a ToolbarCustomization into image-only button style. It is
 * enabled only while a customization is assigned. The setter moves the DisplayStyleChanged
 * subscription from the old object to the new one and recomputes Enabled and Checked. Execute sets
 * the style and then asks the customization's MainForm to refresh its toolbar.
 */
namespace PDFMaker
{
    using System;
    using System.Windows.Forms;
    using PDFDocumentComponents;

    public class ChangeDisplayStyleImageCommand : Command
    {
        private ToolbarCustomization m_toolbarCustomization;

        public ChangeDisplayStyleImageCommand() 
            :base()
        {
            // With no customization assigned yet, this starts the command disabled.
            checkEnableState();
        }

        public ToolbarCustomization ToolbarCustomization
        {
            set
            {
                // Reassigning the same object is a no-op, so the handler is never attached twice
                // to one object.
                if (m_toolbarCustomization == value)
                    return;

                if (null != m_toolbarCustomization)
                {
                    // The old object is detached before the field is replaced, otherwise its
                    // events would keep driving this command.
                    m_toolbarCustomization.DisplayStyleChanged -= new EventHandler(m_toolbarCustomization_DisplayStyleChanged);
                }

                m_toolbarCustomization = value;

                if (null != m_toolbarCustomization)
                {
                    m_toolbarCustomization.DisplayStyleChanged += new EventHandler(m_toolbarCustomization_DisplayStyleChanged);
                }

                checkEnableState();
                // Recomputed so the check mark matches whatever style the new object already has,
                // or clears when it is null.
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
                // Checked only when the style is exactly Image, so ImageAndText or Text leave it
                // clear.
                Checked = (m_toolbarCustomization.DisplayStyle == ToolStripItemDisplayStyle.Image);
            }
            else
            {
                Checked = false;
            }
        }

        private void changeDisplayStyle()
        {
            // Unlike the other two style commands this one does not toggle. Checked is forced on,
            // so running it while already checked just reapplies Image and refreshes the form. It
            // throws if no customization is assigned, which Enabled guards against.
            Checked = true;
            if (Checked)
            {
                m_toolbarCustomization.DisplayStyle = ToolStripItemDisplayStyle.Image;
            }
            else
            {
                m_toolbarCustomization.DisplayStyle = ToolStripItemDisplayStyle.Image;
            }

            updateParentForm();
        }


        private void updateParentForm()
        {
            // A null Form skips the refresh but keeps the new style.
            MainForm parent = m_toolbarCustomization.Form;

            if (null != parent)
            {
                parent.UpdateToolbarDisplayStyle();
            }
        }

        /// <summary>
        /// Keeps this command's check mark current when another command or code path changes
        /// DisplayStyle and raises the event.
        /// </summary>
        private void m_toolbarCustomization_DisplayStyleChanged(object sender, EventArgs e)
        {
            checkEnableState();
            checkCheckState();
        }
    }
}
