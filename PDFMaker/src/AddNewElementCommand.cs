/*
 * Arms a document view to insert one kind of element, chosen by the type string given at
 * construction. A first click checks the button and runs Execute, which records the type in the
 * shared static LastType and builds a new element. Most types hand that element to the view
 * through AddElementAfterPositionLocation, while Image and SingleTable ask the user first and then
 * add at once through AddElement. The DocView setter wires the view's ModeChanged and
 * SelectedPageViewChanged events. These keep Enabled tied to having a selected page and decide
 * whether the button stays checked or re-arms for repeated insertion. Enabled stays false until a
 * view with a selected page is attached.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PDFDocumentComponents;
using PDFMaker.Properties;

namespace PDFMaker
{
    class AddNewElementCommand : Command
    {
        /// <summary>
        ///  Instantiate a new instance of the AddNewElementCommand class.
        /// </summary>
        /// <param name="type">name of the element type to add</param>
        public AddNewElementCommand(string type) : base()
        {
            // An empty string is rejected like null; any other unknown name is accepted, but
            // Execute then matches no case and adds nothing.
            if (String.IsNullOrEmpty(type)) throw new ArgumentNullException("type");
            m_type = type;
            // No view is attached yet, so this leaves the command disabled.
            checkEnableState();
        }

        #region Property
        public IGraphicsDocumentView DocView
        {
            set
            {
                // Reassigning the same view returns early, so the handlers are not attached twice.
                if (m_docView == value) return;


                // Handlers come off the old view first, so a replaced view no longer drives this
                // command's checked state.
                if (null != m_docView)
                {
                    m_docView.SelectedPageViewChanged -= new EventHandler(m_docView_SelectedPageViewChanged);
                    m_docView.ModeChanged -= new EventHandler(m_docView_ModeChanged);
                }

                m_docView = value;

                if (null != m_docView)
                {
                    m_docView.ModeChanged += new EventHandler(m_docView_ModeChanged);
                    m_docView.SelectedPageViewChanged += new EventHandler(m_docView_SelectedPageViewChanged);
                }
                checkEnableState();
                checkCheckState();
            }
        }
        #endregion

        #region Command Member

        public override void Execute(bool addToHistory)
        {
            // Image and SingleTable finish in one step and leave no pending element, so they do
            // not overwrite LastType; m_docView_ModeChanged compares only against the types kept
            // there.
            if (m_type != "Image" && m_type != "SingleTable")
            {
                LastType = m_type;
            }

            // Each case builds a new element; only Image and SingleTable add it straight to the
            // document, and the rest leave it with the view to be placed by the user.
            switch (m_type)
            {
                case "Image":
                    addImage();
                    break;
                case "Text":
                    addText();
                    break;
                case "EditBox":
                    addEditBox();
                    break;
                case "CheckBox":
                    addCheckBox();
                    break;
                case "RadioButton":
                    addRadioButton();
                    break;
                case "Rectangle":
                    addRectangle();
                    break;
                case "Ellipse":
                    addEllipse();
                    break;
                case "Line":
                    addLine();
                    break;
                case "Arrow":
                    addArrow();
                    break;
                case "SizeArrow":
                    addSizeArrow();
                    break;
                case "Polygon":
                    addPolygon();
                    break;
                case "FreehandLine":
                    addFreehandLine();
                    break;
                case "Brace":
                    addBrace();
                    break;
                case "SingleTable":
                    addSingleTable();
                    break;
            }
        }

        public override void ExecuteOnClick()
        {
            // A first click checks the button and arms the view; a click on an already checked
            // button cancels instead.
            if (!Checked)
            {
                // Polygons and freehand lines are drawn over several clicks, so the information
                // dialog is shown first when the IsInformation setting is on.
                if (m_type == "FreehandLine" || m_type == "Polygon")
                {
                    if (PDFMaker.Properties.Settings.Default.IsInformation)
                    {
                        InformationDialog dialog = new InformationDialog();
                        dialog.ShowDialog();
                    }
                }

                Checked = true;

                Execute(true);
            }
            else
            {
                // Cancelling drops the pending element and returns the page to select mode;
                // Checked is not changed here, and m_docView_ModeChanged clears it whenever a mode
                // change is reported while NewElement is null.
                if (null != m_docView && null != m_docView.NewElement)
                {
                    m_docView.NewElement = null;
                    if (null != m_docView.SelectedPageView)
                    {
                        m_docView.SelectedPageView.Mode = Mode.selectMode;
                    }
                }
            }
        }

        public override void ExecuteByDefault()
        {
            // Types that need a file, a table size or multi-click drawing have no default
            // insertion and are ignored; every other type lets the view add its element in the
            // default way.
            if (m_type.Equals("Image")) return;
            if (m_type.Equals("Polygon")) return;
            if (m_type.Equals("FreehandLine")) return;
            if (m_type.Equals("SingleTable")) return;

            m_docView.ExecuteAddElementByDefault();
        }

        public override void UnExecute()
        {
        }

        public override bool Reversible()
        {
            return false;
        }
        #endregion

        #region method

        protected override void checkEnableState()
        {
            // Enabled only while a view is attached and that view has a selected page to insert
            // into.
            if (null == m_docView)
            {
                Enabled = false;
                return;
            }

            if (null != m_docView.SelectedPageView)
            {
                Enabled = true;
            }
            else
            {
                Enabled = false;
            }
        }

        /// <summary>
        /// Called after the view changes: while checked, Execute runs again so the newly attached
        /// view gets its own pending element; an unchecked command, or one with no view, does
        /// nothing.
        /// </summary>
        protected override void checkCheckState()
        {
            if (null == m_docView) return;
            if (Checked)
            {
                Execute(true);
            }
        }

        #endregion

        #region Event

        /// <summary>
        /// Example: with LastType "Line" and this command's type "Rectangle", the pending element
        /// belongs to another button, so this one is unchecked. With the same type and Repeat on,
        /// Execute runs again to arm the next element of that type.
        /// </summary>
        private void m_docView_ModeChanged(object sender, EventArgs e)
        {
            if (null == m_docView.NewElement)
            {
                Checked = false;
            }
            else if (LastType != m_type)
            {
                Checked = false;
            }
            else if (m_docView.Repeat)
            {
                Execute();
            }
        }

        /// <summary>
        /// Selecting or losing a page can flip Enabled.
        /// </summary>
        private void m_docView_SelectedPageViewChanged(object sender, EventArgs e)
        {
            this.checkEnableState();
        }

        #endregion

        #region element type method

        private void addImage()
        {
            String path = FolderPath.GetImageFileName();

            // An image is placed in one step, so the button is released at once, also when the
            // file selection is cancelled or missing; then the document is left unchanged.
            Checked = false;
            if (!System.IO.File.Exists(path)) return;

            GraphicsImage element = new GraphicsImage(path);


            m_docView.AddElement(element);
        }

        private void addText()
        {
            TextBlockWithCarriage element = new TextBlockWithCarriage();
            // The view holds the element until the user picks a location, so nothing is on the
            // page yet.
            m_docView.AddElementAfterPositionLocation(element);
        }

        private void addEditBox()
        {
            TextBlockWithCarriage element = new TextBlockWithCarriage();
            // An edit box is the same text block class with IsEditBlock set.
            element.IsEditBlock = true;
            m_docView.AddElementAfterPositionLocation(element);
        }

        private void addRectangle()
        {
            GraphicsRectangle element = new GraphicsRectangle();
            m_docView.AddElementAfterPositionLocation(element);
        }
        private void addEllipse()
        {
            GraphicsEllipse element = new GraphicsEllipse();
            m_docView.AddElementAfterPositionLocation(element);
        }

        private void addCheckBox()
        {
            GraphicsCheckBox element = new GraphicsCheckBox();

            m_docView.AddElementAfterPositionLocation(element);
        }

        private void addRadioButton()
        {
            GraphicsRadioButton element = new GraphicsRadioButton();

            m_docView.AddElementAfterPositionLocation(element);
        }

        private void addBrace()
        {
            GraphicsBrace element = new GraphicsBrace();

            m_docView.AddElementAfterPositionLocation(element);
        }

        private void addLine()
        {
            GraphicsLine element = new GraphicsLine();

            m_docView.AddElementAfterPositionLocation(element);
        }

        private void addArrow()
        {
            GraphicsArrow element = new GraphicsArrow();

            m_docView.AddElementAfterPositionLocation(element);
        }

        private void addPolygon()
        {
            GraphicsPolygon element = new GraphicsPolygon();

            m_docView.AddElementAfterPositionLocation(element);
        }

        private void addSizeArrow()
        {
            GraphicsSizeArrow element = new GraphicsSizeArrow();

            m_docView.AddElementAfterPositionLocation(element);
        }

        private void addFreehandLine()
        {
            GraphicsFreehandLine element = new GraphicsFreehandLine();

            m_docView.AddElementAfterPositionLocation(element);
        }

        private void addSingleTable()
        {
            // Example: a confirmed dialog with 3 rows and 4 columns returns (3, 4), which gives
            // SingleTable(3, 4).
            Point parameter = GetTableParameters();
            // The button is released whether the dialog was confirmed or cancelled.
            Checked = false;
            // Point.Empty is (0, 0), so a confirmed dialog with 0 rows and 0 columns is treated
            // like a cancel.
            if (Point.Empty == parameter) return;

            SingleTable element = new SingleTable(parameter.X, parameter.Y);
            m_docView.AddElement(element);
        }

        /// <summary>
        /// Shows the insert table dialog and packs its answer as X = rows and Y = columns, or
        /// returns Point.Empty when the dialog is not closed with OK.
        /// </summary>
        public static Point GetTableParameters()
        {
            InsertTableDialog dialog = new InsertTableDialog();
            if (DialogResult.OK == dialog.ShowDialog())
            {
                return new Point(dialog.Rows, dialog.Columns);
            }
            else return Point.Empty;
        }
        #endregion

        #region member

        private IGraphicsDocumentView m_docView;
        /// <summary>
        /// Static, so it is shared by every AddNewElementCommand; it holds the type of the last
        /// insertion, other than Image or SingleTable, started by any of them.
        /// </summary>
        private static String m_lastType = "";

        /// <summary>
        /// The element type name fixed at construction, compared by exact, case-sensitive string
        /// match.
        /// </summary>
        private String m_type;

        #endregion

        protected static String LastType
        {
            set
            {
                m_lastType = value;
            }
            get
            {
                return m_lastType;
            }
        }
    }
}
