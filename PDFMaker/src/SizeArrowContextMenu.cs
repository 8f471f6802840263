/*
 * Extends the shape context menu for size-arrow elements with colour, rotation and align submenus.
 * Assigning UIElement accepts only elements whose Body is a SizeArrowBase and moves the
 * AngleChanged subscription from the old element to the new one, so the align labels follow the
 * arrow's angle. Update runs the base refresh, then hands the arrow to the rotation and align
 * commands and resets their align values. The outer two align items are kept in fields so their
 * labels can switch between the LEFT/TOP and RIGHT/BOTTOM texts.
 */
using System;
using System.Windows.Forms;
using PDFDocumentComponents;

namespace PDFMaker
{
    /// <summary>
    /// Класс реализует контекстное меню для стрелки размера.
    /// </summary>
    class SizeArrowContextMenu : ShapeContextMenu
    {
        #region fields
        private static SizeArrowContextMenu m_instance = null;

        /// <summary>
        /// Kept so updateAlignText can relabel these items when the element or its angle changes;
        /// the centre item's label never changes.
        /// </summary>
        private MyToolStripMenuItem m_topAlignToolStripMenuItem = null;
        private MyToolStripMenuItem m_bottomAlignToolStripMenuItem = null;

        /// <summary>
        /// Fixed-angle rotation commands: this one sets angle 0 and is shown under VERTICAL, the
        /// next sets 90 and is shown under HORIZONTAL.
        /// </summary>
        private ChangeFixedRotationSizeArrowCommand m_changeRotation0SizeArrowCommand = null;
        private ChangeFixedRotationSizeArrowCommand m_changeRotation90SizeArrowCommand = null;

        /// <summary>
        /// The three align commands are created without an Align value; setAlign gives them Top,
        /// None and Bottom, in this field order, on every Update.
        /// </summary>
        private ChangeAlignSizeArrowCommand m_changeAlignLeftSizeArrowCommand = null;
        private ChangeAlignSizeArrowCommand m_changeAlignCenterSizeArrowCommand = null;
        private ChangeAlignSizeArrowCommand m_changeAlignRightSizeArrowCommand = null;

        #endregion

        #region constructor
        public SizeArrowContextMenu()
            : base()
        { }
        #endregion 

        #region properties
        /// <summary>
        /// Установка элемента интерфейса.
        /// </summary>
        public override UIElement UIElement 
        {
            get { return base.UIElement; }
            set
            {
                // The type check comes before any state change, so a rejected element leaves the
                // current element and its subscription untouched; null is accepted.
                if (null != value)
                {
                    if (! (value.Body is SizeArrowBase)) throw new System.ArgumentException("not valid type");
                }
                // Detaches from the old element before the base setter replaces it, so angle
                // changes of an element no longer shown do not relabel the menu.
                if (null != m_element)
                {
                    ((m_element.Body as SizeArrowBase) as Shape).AngleChanged -= new EventHandler(SizeArrowContextMenu_AngleChanged);
                }
                base.UIElement = value;
                // m_element is read again after the base setter, so the handler goes onto the
                // element now in place.
                if (null != m_element)
                {
                    ((m_element.Body as SizeArrowBase) as Shape).AngleChanged += new EventHandler(SizeArrowContextMenu_AngleChanged);
                }
            }
        }
        #endregion

        #region methods

        /// <summary>
        /// Предоставить объект.
        /// </summary>
        /// <returns>Объект.</returns>
        public static UIElementContextMenu Instance()
        {
            if (null == m_instance)
            {
                m_instance = new SizeArrowContextMenu();
            }
            return m_instance;
        }

        /// <summary>
        /// Обновить состояние.
        /// </summary>
        public override void Update()
        {
            // Nothing to refresh until the items exist.
            if (null == m_items) return;
            // Base refresh first, then the size-arrow commands and labels.
            base.Update();
            setSizeArrow();
            setAlign();
        }

        protected override void createCommand()
        {
            base.createCommand();
            m_changeRotation0SizeArrowCommand = new ChangeFixedRotationSizeArrowCommand();
            // Angles are fixed at creation; Update changes only which arrow the commands act on.
            m_changeRotation0SizeArrowCommand.Angle = 0;
            m_changeRotation90SizeArrowCommand = new ChangeFixedRotationSizeArrowCommand();
            m_changeRotation90SizeArrowCommand.Angle = 90;
            m_changeAlignLeftSizeArrowCommand = new ChangeAlignSizeArrowCommand();
            m_changeAlignCenterSizeArrowCommand = new ChangeAlignSizeArrowCommand();
            m_changeAlignRightSizeArrowCommand = new ChangeAlignSizeArrowCommand();
        }

        protected override ToolStripItem[] specialCreate()
        {
            return new ToolStripItem[] 
                    { 
                        createToolStripSeparator(),
                        createColorToolStripMenuItem(),
                        createToolStripSeparator(),
                        createRotationToolStripMenuItem(),
                        createAlignToolStripMenuItem()
                    };
        }

        #region create
        private MyToolStripMenuItem createColorToolStripMenuItem()
        {
            MyToolStripMenuItem item = new MyToolStripMenuItem();
            item.DropDownItems.AddRange(new ToolStripItem[]
                    {    
                        createStrokeColorToolStripMenuItem(),
                        createLineWidthToolStripMenuItem()                      
                    });
            item.Text = Properties.Resource.COLOR;
            return item;
        }
        private MyToolStripMenuItem createRotationToolStripMenuItem()
        {
            MyToolStripMenuItem item = new MyToolStripMenuItem();
            item.DropDownItems.AddRange(new ToolStripItem[]
                    {    
                       createVerticalRotationMenuItem(),
                       createHorizontalRotationMenuItem()   
                    });
            item.Text = Properties.Resource.ROTATION;
            return item;
        }
        private MyToolStripMenuItem createVerticalRotationMenuItem()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(Properties.Resource.VERTICAL, m_changeRotation0SizeArrowCommand);
            return item;
        }
        private MyToolStripMenuItem createHorizontalRotationMenuItem()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(Properties.Resource.HORIZONTAL, m_changeRotation90SizeArrowCommand);
            return item;
        }
        private MyToolStripMenuItem createAlignToolStripMenuItem()
        {
             MyToolStripMenuItem item = new MyToolStripMenuItem();
            item.DropDownItems.AddRange(new ToolStripItem[]
                    {    
                       createTopAlignMenuItem(),
                       createCenterAlignMenuItem(),
                       createBottomAlignMenuItem()
                    });
            item.Text = Properties.Resource.ALIGN;
            return item;
        }
        private MyToolStripMenuItem createTopAlignMenuItem()
        {
            // The initial label depends on the element at build time; with no element it is the
            // TOP text.
            string text = getTopText();
            // Stored in the field so updateAlignText can change its text later.
            m_topAlignToolStripMenuItem= createMyToolStripMenuItem(text, m_changeAlignLeftSizeArrowCommand);
            return m_topAlignToolStripMenuItem;
        }
        private MyToolStripMenuItem createCenterAlignMenuItem()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(Properties.Resource.CENTER, m_changeAlignCenterSizeArrowCommand);
            return item;
        }
        private MyToolStripMenuItem createBottomAlignMenuItem()
        {
            string text = getBottomText();
             m_bottomAlignToolStripMenuItem= createMyToolStripMenuItem(text, m_changeAlignRightSizeArrowCommand);
            return m_bottomAlignToolStripMenuItem;
        }
        #endregion

        private void setSizeArrow()
        {
            SizeArrowBase sizeArrow = null;
            if (null != m_element)
            {
                sizeArrow = m_element.Body as SizeArrowBase;
            }
            // With no element, every rotation and align command receives null.
            m_changeRotation0SizeArrowCommand.SArrow = sizeArrow;
            m_changeRotation90SizeArrowCommand.SArrow = sizeArrow;

            m_changeAlignLeftSizeArrowCommand.SArrow = sizeArrow;
            m_changeAlignCenterSizeArrowCommand.SArrow = sizeArrow;
            m_changeAlignRightSizeArrowCommand.SArrow = sizeArrow;

            // Labels are refreshed here too, because a newly assigned arrow may have a different
            // angle from the previous one.
            updateAlignText();
        }
        private void setAlign()
        {
            // Reset on every Update: whatever the angle, the item labelled LEFT or TOP sends
            // AnchorStyles.Top, and the one labelled RIGHT or BOTTOM sends AnchorStyles.Bottom.
            m_changeAlignLeftSizeArrowCommand.Align = AnchorStyles.Top;
            m_changeAlignCenterSizeArrowCommand.Align = AnchorStyles.None;
            m_changeAlignRightSizeArrowCommand.Align = AnchorStyles.Bottom;
        }

        private void SizeArrowContextMenu_AngleChanged(object sender, EventArgs e)
        {
            // Rotating the arrow swaps the align labels without a full Update.
            updateAlignText();
        }

        private void updateAlignText()
        {
            string text = getTopText();
            setTextMyToolStripMenuItem(m_topAlignToolStripMenuItem, text);
            text = getBottomText();
            setTextMyToolStripMenuItem(m_bottomAlignToolStripMenuItem, text);
        }

        private string getTopText()
        {
            string text = Properties.Resource.TOP;
            if (null != m_element)
            {
                // Angle 0 gives the LEFT text; any other angle, such as 90 after the horizontal
                // entry, gives TOP, and with no element it stays TOP.
                if ((m_element.Body as SizeArrowBase).Angle != 0)
                    text = Properties.Resource.TOP;
                else
                    text = Properties.Resource.LEFT;
            }
            return text;
        }
        private string getBottomText()
        {
            string text = Properties.Resource.BOTTOM; 
            if (null != m_element)
            {
                // Mirrors getTopText: angle 0 gives RIGHT, any other angle or no element gives
                // BOTTOM. For example, an arrow at angle 0 shows LEFT, CENTER, RIGHT, and after
                // rotation to 90 the same items show TOP, CENTER, BOTTOM.
                if ((m_element.Body as SizeArrowBase).Angle != 0)
                    text = Properties.Resource.BOTTOM;
                else
                    text = Properties.Resource.RIGHT;
            }
            return text;
        }

        #endregion
    }
}
