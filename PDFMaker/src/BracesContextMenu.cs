/*
 * Context menu for brace elements that adds stroke colour, line width and four fixed rotations.
 * createCommand makes one ChangeFixedRotationBracesCommand per angle. specialCreate binds these to
 * Left, Top, Right and Bottom items under a Rotation submenu. Each Update hands the current brace
 * list to all four commands through setBraces. The UIElements setter admits only lists whose every
 * body is a BraceBase, and Instance returns one lazily created menu.
 */
using System.Collections.Generic;
using PDFDocumentComponents;
using System.Windows.Forms;

namespace PDFMaker
{
    class BracesContextMenu : ShapesContextMenu
    {
        static BracesContextMenu m_instance;
        
        /// <summary>
        /// The four rotation commands differ only in their Angle. They stay null until
        /// createCommand assigns them.
        /// </summary>
        ChangeFixedRotationBracesCommand m_changeRotation0BracesCommand;
        ChangeFixedRotationBracesCommand m_changeRotation90BracesCommand;
        ChangeFixedRotationBracesCommand m_changeRotation180BracesCommand;
        ChangeFixedRotationBracesCommand m_changeRotation270BracesCommand;
        
        public BracesContextMenu()
        {
            
        }

        public override List<UIElement> UIElements
        {
            get
            {
                return base.UIElements;
            }
            // Each body is tested before the base stores the list. Any non-brace body, or a null
            // body, throws ArgumentException and keeps the previous list. A null list is accepted
            // as is.
            set
            {
                if (null != value)
                {
                    for (int i = 0; i < value.Count; ++i)
                    {
                        if (!(value[i].Body is BraceBase))
                            throw new System.ArgumentException("not valid type");
                    }
                }
                base.UIElements = value;
            }
        }

        /// <summary>
        /// Lazily creates the menu on first call and returns the same object afterwards. The field
        /// is separate from the other menus' instances.
        /// </summary>
        public static new UIElementsContextMenu Instance()
        {
            if (null == m_instance)
            {
                m_instance = new BracesContextMenu();
            }
            return m_instance;
        }

        /// <summary>
        /// Does nothing while m_items is null. Otherwise it runs the base refresh and then
        /// setBraces. setBraces reads all four command fields, so createCommand must have assigned
        /// them before Update reaches it.
        /// </summary>
        public override void Update()
        {
            if (null == m_items) 
                return;
            
            base.Update();

            setBraces();
        }

        protected override void createCommand()
        {
            // Keeps the base command setup; this override only adds the rotation commands after
            // it.
            base.createCommand();

            m_changeRotation0BracesCommand = new ChangeFixedRotationBracesCommand();
            m_changeRotation0BracesCommand.Angle = 0;
            m_changeRotation90BracesCommand = new ChangeFixedRotationBracesCommand();
            m_changeRotation90BracesCommand.Angle = 90;
            m_changeRotation180BracesCommand = new ChangeFixedRotationBracesCommand();
            m_changeRotation180BracesCommand.Angle = 180;
            m_changeRotation270BracesCommand = new ChangeFixedRotationBracesCommand();
            m_changeRotation270BracesCommand.Angle = 270;
        }

        /// <summary>
        /// Index comments give the positions: separator, Color submenu, separator, Rotation
        /// submenu.
        /// </summary>
        protected override ToolStripItem[] specialCreate()
        {
            ToolStripItem[] result = new ToolStripItem[]
            {
                createToolStripSeparator(), //0
                createColorToolStripMenuItem(), //1
                createToolStripSeparator(), //2
                createRotationToolStripMenuItem() //3
            };

            return result;
        }
        
        /// <summary>
        /// Builds a list parallel to m_elements; for example, three elements give three braces in
        /// the same order. With m_elements null or empty, braces stays null, and that null is what
        /// the commands receive.
        /// </summary>
        private void setBraces()
        {
            List<BraceBase> braces = null;
            if (m_elements != null && 0 != m_elements.Count)
            {
                braces = new List<BraceBase>(m_elements.Count);
                for (int i = 0; i < m_elements.Count; ++i)
                {
                    // On a list that already holds i items, Insert at index i appends, so this
                    // acts as Add. The UIElements setter ensures each cast yields a BraceBase.
                    braces.Insert(i, m_elements[i].Body as BraceBase);
                }
            }
            
            // All four commands get the same list object rather than separate copies.
            m_changeRotation0BracesCommand.Braces = braces;
            m_changeRotation90BracesCommand.Braces = braces;
            m_changeRotation180BracesCommand.Braces = braces;
            m_changeRotation270BracesCommand.Braces = braces;
        }

        private MyToolStripMenuItem createColorToolStripMenuItem()
        {
            MyToolStripMenuItem result = new MyToolStripMenuItem();
            result.DropDownItems.AddRange(new ToolStripItem[] { 
                createStrokeColorToolStripMenuItem(), 
                createLineWidthToolStripMenuItem() });
            result.Text = Properties.Resource.COLOR;
            return result;
        }

        /// <summary>
        /// Submenu items are added in angle order 0, 90, 180, 270.
        /// </summary>
        private MyToolStripMenuItem createRotationToolStripMenuItem()
        {
            MyToolStripMenuItem result = new MyToolStripMenuItem();
            result.DropDownItems.AddRange(new ToolStripItem[] {
                createRotatation0MenuItem(),
                createRotatation90MenuItem(),
                createRotatation180MenuItem(),
                createRotatation270MenuItem() });
            result.Text = PDFMaker.Properties.Resource.ROTATION;
            return result;
        }

        /// <summary>
        /// Angle 0 is labelled LEFT, 90 TOP, 180 RIGHT and 270 BOTTOM, following the pairing in
        /// these four creators.
        /// </summary>
        private MyToolStripMenuItem createRotatation0MenuItem()
        {
            MyToolStripMenuItem result = createMyToolStripMenuItem(
                PDFMaker.Properties.Resource.LEFT,
                m_changeRotation0BracesCommand);
            return result;
        }

        private MyToolStripMenuItem createRotatation90MenuItem()
        {
            MyToolStripMenuItem result = createMyToolStripMenuItem(
                PDFMaker.Properties.Resource.TOP,
                m_changeRotation90BracesCommand);
            return result;
        }

        private MyToolStripMenuItem createRotatation180MenuItem()
        {
            MyToolStripMenuItem result = createMyToolStripMenuItem(
                PDFMaker.Properties.Resource.RIGHT,
                m_changeRotation180BracesCommand);
            return result;
        }

        private MyToolStripMenuItem createRotatation270MenuItem()
        {
            MyToolStripMenuItem result = createMyToolStripMenuItem(
                PDFMaker.Properties.Resource.BOTTOM,
                m_changeRotation270BracesCommand);
            return result;
        }
    }
}
