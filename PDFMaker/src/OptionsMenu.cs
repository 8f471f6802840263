/*
 * Provides one shared Options menu whose single item runs a ShowOptionsCommand.
 */
using System.Windows.Forms;
using PDFDocumentComponents;
using PDFMaker.Properties;

namespace PDFMaker
{
    class OptionsMenu : UIMenu
    {
        private static OptionsMenu instance;
        private ShowOptionsCommand showOptionsCommand;
        
        public OptionsMenu()
        {}
     
        /// <summary>
        /// The object is created on the first call, and later calls return that same object.
        /// </summary>
        public static OptionsMenu Instance() 
        {
            if (null == instance) 
            {
                instance = new OptionsMenu();
            }
            return instance;
        }

        /// <summary>
        /// There is nothing to refresh, because the item depends on neither a form nor a document.
        /// </summary>
        public override void Update() { }

        /// <summary>
        /// Runs from the base constructor before create, so the command exists when the item is
        /// bound to it.
        /// </summary>
        protected override void createCommand()
        {
            showOptionsCommand = new ShowOptionsCommand();
        }

        protected override void create()
        {
            m_items = new MyToolStripMenuItem[]
            {
                createOptionsToolStripMenuItem()
            };
        }

        private MyToolStripMenuItem createOptionsToolStripMenuItem()
        {
            MyToolStripMenuItem optionsToolStripMenuItem =
                createMyToolStripMenuItem(Resource.OPTIONS, showOptionsCommand);
            return optionsToolStripMenuItem;
        }        
    }
}
