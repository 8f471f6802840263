/*
 * Provides the context menu for elements whose body is a Shape. It adds six commands to the
 * general element commands: fill colour, fill on/off, stroke colour, stroke on/off, line width and
 * font colour. createCommand builds these after the base commands, and protected builders wrap
 * each one in a menu item for derived menus to place. Update points all six at the current
 * element's shape after the base refresh. This class does not override specialCreate, so its own
 * menu holds only the general items.
 */
using PDFDocumentComponents;
using PDFMaker.Properties;
using System;
using System.Linq;
using System.Windows.Forms;

namespace PDFMaker
{
    class ShapeContextMenu : UIElementContextMenu
    {
        #region instance

        /// <summary>
        /// Each menu class declares its own slot, so this singleton is distinct from the base and
        /// derived ones.
        /// </summary>
        static ShapeContextMenu m_instance = null;
        public ShapeContextMenu()
            : base()
        {
        }

        #endregion

        #region property

        public override UIElement UIElement
        {
            get
            {
                return base.UIElement;
            }
            set
            {
                if (null != value)
                {
                    // Null clears the element. Otherwise, a body that is not a Shape raises
                    // ArgumentException before anything is stored, so the previous element and
                    // command targets stay in place.
                    if (!(value.Body is Shape)) throw new System.ArgumentException("not valid type");
                }
                base.UIElement = value;
            }
        }

        public static new UIElementContextMenu Instance()
        {
            if (null == m_instance)
            {
                m_instance = new ShapeContextMenu();
            }
            return m_instance;
        }
        #endregion // property

        #region override from base class

        public override void Update()
        {
            // Skips the refresh until create has filled m_items. base.Update checks this again.
            if (null == m_items) return;

            base.Update();

            setShape();
        }

        protected override void createCommand()
        {
            // The base call creates the general commands. Without it, the general items and
            // setElement would work with null fields.
            base.createCommand();

            m_changeFillColorCommand = new ChangeFillColorCommand();
            m_changeIsFillCommand = new ChangeIsFillCommand();
            m_changeStrokeColorCommand = new ChangeStrokeColorCommand();
            m_changeIsStrokeCommand = new ChangeIsStrokeCommand();
            m_changeLineWidthCommand = new ChangeLineWidthCommand();
            m_changeFontColorCommand = new ChangeFontColorCommand();
        }
        #endregion // override from base class

        #region createItem

        /// <summary>
        /// Each builder passes the object currently in its command field, so createCommand must
        /// already have run when the items are built.
        /// </summary>
        protected MyToolStripMenuItem createFillColorToolStripMenuItem()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(Resource.FILLCOLOR, "fill_color.png", m_changeFillColorCommand);
            return item;
        }

        protected MyToolStripMenuItem createIsFillToolStripMenuItem()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(Resource.WITHFILL, "fill.png", m_changeIsFillCommand);
            return item;
        }

        protected MyToolStripMenuItem createStrokeColorToolStripMenuItem()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(Resource.STROKECOLOR, "stroke_color.png", m_changeStrokeColorCommand);
            return item;
        }

        protected MyToolStripMenuItem createIsStrokeToolStripMenuItem()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(Resource.WITHSTROKE, "stroke.png", m_changeIsStrokeCommand);
            return item;
        }

        protected MyToolStripMenuItem createLineWidthToolStripMenuItem()
        {
            // Line width is the only builder here that is called without a .png name, so it uses
            // the two-argument overload.
            MyToolStripMenuItem item = createMyToolStripMenuItem(Resource.LINEWIDTH, m_changeLineWidthCommand);
            return item;
        }

        protected MyToolStripMenuItem createFontColorToolStripMenuItem()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(Resource.FONTCOLOR, "font_color.png", m_changeFontColorCommand);
            return item;
        }
        #endregion // createItem

        #region update

        void setShape()
        {
            Shape shape = null;
            if (null != m_element)
            {
                // This is null when no element is set or the body is not a Shape, and all six
                // commands then receive null.
                shape = m_element.Body as Shape;
            }
            m_changeFillColorCommand.Shape = shape;
            m_changeIsFillCommand.Shape = shape;
            m_changeStrokeColorCommand.Shape = shape;
            m_changeIsStrokeCommand.Shape = shape;
            m_changeLineWidthCommand.Shape = shape;
            m_changeFontColorCommand.Shape = shape;
        }
        #endregion // update

        #region field

        ChangeFillColorCommand m_changeFillColorCommand = null;
        ChangeIsFillCommand m_changeIsFillCommand = null;
        ChangeStrokeColorCommand m_changeStrokeColorCommand = null;
        ChangeIsStrokeCommand m_changeIsStrokeCommand = null;
        ChangeLineWidthCommand m_changeLineWidthCommand = null;
        ChangeFontColorCommand m_changeFontColorCommand = null;
        #endregion // field
    }
}
