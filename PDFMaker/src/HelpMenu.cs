/*
 * Builds the Help menu as one top-level item whose drop-down opens topics in the help file
 * help.chm and the About dialog. A registration entry is added when
 * Demo.IsNeedRegisterToolStripMenuItem allows it. Instance() creates a shared menu on first use.
 * createCommand makes the registration command that the menu-building code later attaches, and the
 * help topic keywords depend on the current UI language.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using PDFDocumentComponents;

namespace PDFMaker
{
    class HelpMenu : UIMenu
    {
        private static HelpMenu m_instance = null;
        RegisterCommand m_regCommand = null;

        public HelpMenu() : base()
        {
        }

        /// <summary>
        /// Creates the shared menu on the first call and returns that same object afterwards. The
        /// public constructor still allows separate instances.
        /// </summary>
        public static HelpMenu Instance()
        {
            if (null == m_instance)
            {
                m_instance = new HelpMenu();
            }

            return m_instance;
        }

        #region IUpdatableUIElement Members
        /// <summary>
        /// Does nothing; the menu's contents are set when it is built.
        /// </summary>
        public override void Update()
        {
        }

        #endregion

        protected override void createCommand()
        {
            // Kept in a field so createRegisterToolStripMenuItem can attach this command instead
            // of creating its own.
            m_regCommand = new RegisterCommand();
        }

        protected override void create()
        {
            m_items = new MyToolStripMenuItem[]{
                createHelpToolStripMenuItem()
            };
        }

        private MyToolStripMenuItem createHelpToolStripMenuItem()
        {
            MyToolStripMenuItem menuItem = new MyToolStripMenuItem();
			// Separators split the entries into four groups: contents; getting started and
			// support; ordering; and About.
			menuItem.DropDownItems.AddRange(new ToolStripItem[] {
				createContentsToolStripMenuItem(),
                createToolStripSeparator(),
                createGettingStartedToolStripMenuItem(),
				createTechnicalSupportToolStripMenuItem(),
                createToolStripSeparator(),
				createOrderingInformationToolStripMenuItem(),
                createToolStripSeparator(),
				createAboutToolStripMenuItem()});

            // When this check returns true, the registration entry is appended last, after About.
            if (true == Demo.IsNeedRegisterToolStripMenuItem())
            {
                menuItem.DropDownItems.AddRange(new ToolStripItem[] {
                    createRegisterToolStripMenuItem() } );
            }
            
            menuItem.Text = Properties.Resource.HELP;

            return menuItem;
        }
        
        private MyToolStripMenuItem createContentsToolStripMenuItem()
        {
            HelpCommand command = new HelpCommand();
            command.URL = "help.chm";
            // Opens help.chm at its table of contents, and F1 is registered as this item's
            // shortcut.
            command.Navigator = System.Windows.Forms.HelpNavigator.TableOfContents;

            MyToolStripMenuItem menuItem = createMyToolStripMenuItem(Properties.Resource.CONTENTS, command);
            addShortcutKeyData(menuItem, "F1", Keys.F1);

            return menuItem;
        }
        
        private MyToolStripMenuItem createGettingStartedToolStripMenuItem()
        {
            HelpCommand command = new HelpCommand();
            command.URL = "help.chm";
            command.Navigator = System.Windows.Forms.HelpNavigator.KeywordIndex;

            // The parameter is looked up in the help file's keyword index. Cultures whose
            // three-letter language name is "rus" get the Russian keyword, and all others get the
            // English one.
            if ("rus" == System.Threading.Thread.CurrentThread.CurrentUICulture.ThreeLetterISOLanguageName)
            {
                command.Parameters = "Ваш первый шаг";
            }
            else
            {
                command.Parameters = "Your First Step";
            }

            MyToolStripMenuItem menuItem = createMyToolStripMenuItem(Properties.Resource.GETTINGSTARTED, command);

            return menuItem;
        }
        
        private MyToolStripMenuItem createTechnicalSupportToolStripMenuItem()
        {
            HelpCommand command = new HelpCommand();
            command.URL = "help.chm";
            command.Navigator = System.Windows.Forms.HelpNavigator.KeywordIndex;

            // Uses the same language choice as Getting Started, here for the support topic.
            if ("rus" == System.Threading.Thread.CurrentThread.CurrentUICulture.ThreeLetterISOLanguageName)
            {
                command.Parameters = "Техническая поддержка";
            }
            else
            {
                command.Parameters = "Technical Support";
            }

            MyToolStripMenuItem menuItem = createMyToolStripMenuItem(Properties.Resource.TECHSUPPORT, command);

            return menuItem;
        }
        
        private MyToolStripMenuItem createOrderingInformationToolStripMenuItem()
        {
            HelpCommand command = new HelpCommand();
            command.URL = "help.chm";
            command.Navigator = System.Windows.Forms.HelpNavigator.KeywordIndex;

            if ("rus" == System.Threading.Thread.CurrentThread.CurrentUICulture.ThreeLetterISOLanguageName)
            {
                command.Parameters = "Как приобрести программу";
            }
            else
            {
                command.Parameters = "Ordering Information";
            }

            MyToolStripMenuItem menuItem = createMyToolStripMenuItem(Properties.Resource.ORDERINGINFORMATION, command);

            return menuItem;
        }
        
        private MyToolStripMenuItem createAboutToolStripMenuItem()
        {
            ShowAboutDialogCommand command = new ShowAboutDialogCommand();
            
            MyToolStripMenuItem menuItem = createMyToolStripMenuItem(Properties.Resource.ABOUT_MENU, command);
            return menuItem;
        }

        private MyToolStripMenuItem createRegisterToolStripMenuItem()
        {
            // Reuses m_regCommand from createCommand, so that method is expected to have run
            // before the menu is built.
            MyToolStripMenuItem menuItem = createMyToolStripMenuItem(Properties.Resource.REGISTER, m_regCommand);
            return menuItem;
        }

    }
}
