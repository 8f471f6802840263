/*
 * Toolbar menu command that toggles small toolbar icons on a ToolbarCustomization. The setter
 * subscribes to the customization's SmallIconsChanged event and recomputes Enabled and Checked, so
 * the check mark mirrors SmallIcons. Execute flips SmallIcons and the SmallIcons user setting,
 * then asks the customization's MainForm to rebuild the toolbar image list.
 */
namespace PDFMaker
{
    using System;
    using System.Windows.Forms;
    using PDFDocumentComponents;
    using PDFMaker.Properties;

    public class ChangeSmallIconsCommand : Command
    {
        private ToolbarCustomization m_toolbarCustomization;

        public ChangeSmallIconsCommand() 
            :base()
        {
            // Starts disabled until a customization is assigned.
            checkEnableState();
        }

        public ToolbarCustomization ToolbarCustomization
        {
            set
            {
                // Returning early on the same object avoids re-subscribing and double-handling
                // SmallIconsChanged.
                if (m_toolbarCustomization == value)
                    return;

                if (null != m_toolbarCustomization)
                {
                    // Detaching first means only the current customization can update this
                    // command.
                    m_toolbarCustomization.SmallIconsChanged -= new EventHandler(m_toolbarCustomization_SmallIconsChanged);
                }

                m_toolbarCustomization = value;

                if (null != m_toolbarCustomization)
                {
                    m_toolbarCustomization.SmallIconsChanged += new EventHandler(m_toolbarCustomization_SmallIconsChanged);
                }

                checkEnableState();
                // The new customization's SmallIcons value may differ from the old one, so Checked
                // is re-read here.
                checkCheckState();
            }
        }

        public override void Execute(bool addToHistory)
        {
            changeSmallIcons();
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
                // Checked is a direct copy of SmallIcons.
                Checked = m_toolbarCustomization.SmallIcons;
            }
            else
            {
                Checked = false;
            }
        }

        private void changeSmallIcons()
        {
            // The chained assignment flips SmallIcons and stores the same new value in Checked, so
            // both agree after one step. It throws if no customization is assigned.
            Checked = m_toolbarCustomization.SmallIcons = !m_toolbarCustomization.SmallIcons;
            // The stored user setting is flipped too, so the choice changes in Settings as well as
            // on screen.
            Settings.Default.SmallIcons = !Settings.Default.SmallIcons;
            updateParentForm();
        }


        private void updateParentForm()
        {
            // Without a form, the icon size changes on the customization but the image list is not
            // rebuilt.
            MainForm parent = m_toolbarCustomization.Form;

            if (null != parent)
            {
                // This command refreshes the image list rather than the display style, because
                // icon size is what changed.
                parent.UpdateToolbarImageList();
            }
        }

        /// <summary>
        /// Re-reads SmallIcons whenever the customization reports a change, including changes not
        /// made by Execute.
        /// </summary>
        private void m_toolbarCustomization_SmallIconsChanged(object sender, EventArgs e)
        {
            checkEnableState();
            checkCheckState();
        }
    }
}
