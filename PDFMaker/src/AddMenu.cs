/*
 * Keeps one shared menu whose items are built as an empty array during base construction. Setting
 * a different document calls Update, which forwards to setDocument once the items exist.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using PDFDocumentComponents;

namespace PDFMaker
{
    class AddMenu : UIMenu
    {
        private static AddMenu instance;
        private GraphicsDocument m_document;

        public AddMenu() { }

        public GraphicsDocument Document
        {
            set 
            {
                // Assigning the same document again returns early, so Update runs only when the
                // reference changes.
                if (m_document == value) return;
                m_document = value;
                Update();
            }
        }
     
        public static AddMenu Instance() 
        {
            if (null == instance) 
            {
                instance = new AddMenu();
            }
            return instance;
        }

        public override void Update()
        {
            // Items stay null until create has run from the base constructor, and Update does
            // nothing before then.
            if (null == m_items) return;
            setDocument();
        }

        protected override void createCommand() { }

        protected override void create() 
        {
            List<ToolStripMenuItem> toolStripMenuItemList = new List<ToolStripMenuItem>();
            m_items = toolStripMenuItemList.ToArray();
        }

        private void setDocument() {}
    }
}
