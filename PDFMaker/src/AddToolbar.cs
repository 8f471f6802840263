/*
 * Builds the toolbar of buttons that add new elements to a graphics document, and keeps one shared
 * instance of it. createCommand makes fourteen AddNewElementCommand objects, each keyed by an
 * element-type string. create wraps them in buttons grouped by separators. When a document is
 * assigned, Update hands that document's view to every command, or null when there is no document.
 * The first time a non-null view arrives, the Text command's ExecuteOnClick runs once; because the
 * flag is static, this happens once for the whole process.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using PDFDocumentComponents;
using PDFMaker.Properties;

namespace PDFMaker
{
    // Singleton
    internal class AddToolbar : UIToolbar
    {
        #region Private fields

        /// <summary>
        /// Holds the one toolbar returned by Instance; it is created on first request and never
        /// reassigned afterwards.
        /// </summary>
        private static AddToolbar m_instance = null;
        /// <summary>
        /// Static, so the automatic Text click in setView happens once per process, not once per
        /// document; it is cleared only after a non-null view has been set.
        /// </summary>
        private static bool m_isFirstViewSetting = true;

        /// <summary>
        /// Last document given to the Document setter; its View feeds every command, and null here
        /// means every command gets a null view.
        /// </summary>
        private GraphicsDocument m_document;

        /// <summary>
        /// Each command is built in createCommand, bound to its button in create, and later pointed
        /// at the current view by setView.
        /// </summary>
        private AddNewElementCommand m_addImageCommand;
        private AddNewElementCommand m_addTextCommand;
        private AddNewElementCommand m_addEditBoxCommand;
        private AddNewElementCommand m_addCheckBoxCommand;
        private AddNewElementCommand m_addRadioButtonCommand;

        private AddNewElementCommand m_addRectangleCommand;
        private AddNewElementCommand m_addEllipseCommand;
        private AddNewElementCommand m_addLineCommand;
        private AddNewElementCommand m_addArrowCommand;

        private AddNewElementCommand m_addSizeArrowCommand;
        private AddNewElementCommand m_addPolygonCommand;
        private AddNewElementCommand m_addFreehandLineCommand;
        private AddNewElementCommand m_addBraceCommand;
        private AddNewElementCommand m_addSingleTableCommand; 
        #endregion

        #region Constructors and destructor



        /// <summary>
        /// Does nothing itself; the commands and items come from the createCommand and create
        /// overrides.
        /// </summary>
        public AddToolbar()
        {
        }
        #endregion

        #region Public properties

        /// <summary>
        /// Write-only; assigning a new document or null stores it and asks Update to rewire every
        /// command's view.
        /// </summary>
        public GraphicsDocument Document
        {
            set
            {
                // Reference comparison: reassigning the current document skips Update entirely.
                if (m_document == value)
                    return;
                m_document = value;
                // Update returns early until the items exist, so a document set too early is only
                // wired on a later Update, read back from m_document.
                Update();
            }
        } 
        #endregion

        #region Public methods

        // Singleton
        public static AddToolbar Instance()
        {
            // The first call creates the toolbar; every later call returns that same object.
            if (null == m_instance)
            {
                m_instance = new AddToolbar();
            }
            return m_instance;
        }

        public override void Update()
        {
            // Until create has filled m_items there are no buttons to wire, so Update leaves
            // everything untouched.
            if (null == m_items)
                return;
            setDocument();
            setView(); 
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Each command is created with the element-type string it adds, e.g. "Image" or
        /// "SingleTable"; the button factories used by create read these fields, so they must be
        /// set before create runs.
        /// </summary>
        protected override void createCommand()
        {
            m_addImageCommand = new AddNewElementCommand("Image");
            m_addTextCommand = new AddNewElementCommand("Text");
            m_addEditBoxCommand = new AddNewElementCommand("EditBox");
            m_addCheckBoxCommand = new AddNewElementCommand("CheckBox");
            m_addRadioButtonCommand = new AddNewElementCommand("RadioButton");

            m_addRectangleCommand = new AddNewElementCommand("Rectangle");
            m_addEllipseCommand = new AddNewElementCommand("Ellipse");
            m_addLineCommand = new AddNewElementCommand("Line");
            m_addArrowCommand = new AddNewElementCommand("Arrow");

            m_addSizeArrowCommand = new AddNewElementCommand("SizeArrow");
            m_addPolygonCommand = new AddNewElementCommand("Polygon");
            m_addFreehandLineCommand = new AddNewElementCommand("FreehandLine");
            m_addBraceCommand = new AddNewElementCommand("Brace");
            m_addSingleTableCommand = new AddNewElementCommand("SingleTable"); 
        }
        #endregion

        #region Protected methods

        /// <summary>
        /// Collects the add buttons into m_items, the array whose presence Update checks before
        /// wiring views.
        /// </summary>
        protected override void create()
        {
            List<ToolStripItem> menuItems = new List<ToolStripItem>();
            menuItems.AddRange(createAddItems());
            m_items = menuItems.ToArray();
        }
        #endregion

        #region Private methods

        private void setDocument()
        { }

        /// <summary>
        /// Gives all fourteen commands the same view from the current document, or null when there
        /// is none, so no command keeps the view of a document that was replaced.
        /// </summary>
        private void setView()
        {
            IGraphicsDocumentView view = null;
            if (null != m_document)
                view = m_document.View;

            m_addImageCommand.DocView = view;
            m_addTextCommand.DocView = view;
            m_addEditBoxCommand.DocView = view;
            m_addCheckBoxCommand.DocView = view;
            m_addRadioButtonCommand.DocView = view;

            m_addRectangleCommand.DocView = view;
            m_addEllipseCommand.DocView = view;
            m_addLineCommand.DocView = view;
            m_addArrowCommand.DocView = view;

            m_addSizeArrowCommand.DocView = view;
            m_addPolygonCommand.DocView = view;
            m_addFreehandLineCommand.DocView = view;
            m_addBraceCommand.DocView = view;
            m_addSingleTableCommand.DocView = view;
            // Runs only on the first non-null view: the Text command's ExecuteOnClick fires once
            // and the static flag is cleared. If the first documents are null, the flag stays set
            // until a view finally arrives.
            if (m_isFirstViewSetting && null != view)
            {
                m_addTextCommand.ExecuteOnClick();
                m_isFirstViewSetting = false;
            }
        }

        /// <summary>
        /// Returns 17 items: 14 buttons split by 3 separators into Image; Text, EditBox,
        /// SingleTable, CheckBox and RadioButton; the plain shapes; and the arrows with the brace.
        /// Here the table button follows EditBox, so toolbar order differs from the field order
        /// above.
        /// </summary>
        private ToolStripItem[] createAddItems()
        {
            ToolStripItem[] items = new ToolStripItem[] {
                                    createImageToolStripButton(),
                                    createToolStripSeparator(),
                                    createTextToolStripButton(),
                                    createEditBoxToolStripButton(),
                                    createSingleTableToolStripButton(),
                                    createCheckBoxToolStripButton(),
                                    createRadioButtonToolStripButton(),
                                    createToolStripSeparator(),
                                    createRectangleToolStripButton(),
                                    createEllipseToolStripButton(),
                                    createLineToolStripButton(),
                                    createPolygonToolStripButton(),
                                    createFreehandLineToolStripButton(),
                                    createToolStripSeparator(),
                                    createArrowToolStripButton(),
                                    createSizeArrowToolStripButton(),
                                    createBraceToolStripButton()
                                    };
            return items;
        }

        /// <summary>
        /// Each factory passes a Resource string, an image file name and the command the button
        /// triggers to the shared createMyToolStripButton helper; only those three values differ
        /// between the factories.
        /// </summary>
        private MyToolStripButton createImageToolStripButton()
        {
            MyToolStripButton toolStripButton = createMyToolStripButton(Resource.IMAGE, "image.png", m_addImageCommand);
            return toolStripButton;
        }

        private MyToolStripButton createTextToolStripButton()
        {
            MyToolStripButton toolStripButton = createMyToolStripButton(Resource.TEXT, "label.png", m_addTextCommand);
            return toolStripButton;
        }

        private MyToolStripButton createEditBoxToolStripButton()
        {
            MyToolStripButton toolStripButton = createMyToolStripButton(Resource.EDITBOX, "textbox.png", m_addEditBoxCommand);
            return toolStripButton;
        }

        private MyToolStripButton createCheckBoxToolStripButton()
        {
            MyToolStripButton toolStripButton = createMyToolStripButton(Resource.CHECKBOX, "checkbox.png", m_addCheckBoxCommand);
            return toolStripButton;
        }

        private MyToolStripButton createRadioButtonToolStripButton()
        {
            MyToolStripButton toolStripButton = createMyToolStripButton(Resource.RADIOBUTTON, "radiobutton.png", m_addRadioButtonCommand);
            return toolStripButton;
        }

        private MyToolStripButton createRectangleToolStripButton()
        {
            MyToolStripButton toolStripButton = createMyToolStripButton(Resource.RECTANGLE, "rectangle.png", m_addRectangleCommand);
            return toolStripButton;
        }

        private MyToolStripButton createEllipseToolStripButton()
        {
            MyToolStripButton toolStripButton = createMyToolStripButton(Resource.ELLIPSE, "ellipse.png", m_addEllipseCommand);
            return toolStripButton;
        }

        private MyToolStripButton createLineToolStripButton()
        {
            MyToolStripButton toolStripButton = createMyToolStripButton(Resource.LINE, "line.png", m_addLineCommand);
            return toolStripButton;
        }

        private MyToolStripButton createArrowToolStripButton()
        {
            MyToolStripButton toolStripButton = createMyToolStripButton(Resource.ARROW, "arrow.png", m_addArrowCommand);
            return toolStripButton;
        }

        private MyToolStripButton createSizeArrowToolStripButton()
        {
            MyToolStripButton toolStripButton = createMyToolStripButton(Resource.SIZEARROW, "size_arrow.png", m_addSizeArrowCommand);
            return toolStripButton;
        }

        private MyToolStripButton createPolygonToolStripButton()
        {
            MyToolStripButton toolStripButton = createMyToolStripButton(Resource.POLYGON, "polygon.png", m_addPolygonCommand);       
            return toolStripButton;
        }

        private MyToolStripButton createFreehandLineToolStripButton()
        {
            MyToolStripButton toolStripButton = createMyToolStripButton(Resource.FREEHANDLINE, "freehand_line.png", m_addFreehandLineCommand);
            return toolStripButton;
        }

        private MyToolStripButton createBraceToolStripButton()
        {
            // The brace button uses the left-brace image.
            MyToolStripButton toolStripButton = createMyToolStripButton(Resource.BRACE, "brace_left.png", m_addBraceCommand);
            return toolStripButton;
        }

        private MyToolStripButton createSingleTableToolStripButton()
        {
            MyToolStripButton toolStripButton = createMyToolStripButton(Resource.SINGLETABLE, "table.png", m_addSingleTableCommand);
            return toolStripButton;
        }
        #endregion
    }
}
