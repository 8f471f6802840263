/*
 * Builds the zoom part of a toolbar: a separator, zoom-out and zoom-in buttons, and a zoom combo
 * box. The increase and decrease commands wrap one shared ChangeZoomCommand, so only that command
 * receives the document. A single shared instance comes from Instance, and setting a different
 * document triggers Update, which pushes the document into the shared zoom command.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using PDFMaker;
using PDFMaker.Properties;
using PDFDocumentComponents;

namespace PDFMaker
{
    class DocumentToolbar : UIToolbar
    {
        #region ** Fields

        private static DocumentToolbar m_instance;

        private GraphicsDocument m_document;

        private IncreaseZoomCommand m_increaseZoomCommand;
        private DecreaseZoomCommand m_decreaseZoomCommand;
        private ChangeZoomCommand m_changeZoomCommand;

        #endregion

        #region ** Construction

        public DocumentToolbar()
            : base()
        {
            
        }

        #endregion

        #region ** Properties

        /// <summary>
        /// An unchanged document is ignored. A new one is passed on through Update.
        /// </summary>
        public GraphicsDocument Document
        {
            set
            {
                if (m_document == value) return;

                m_document = value;
                Update();
            }
        }

        #endregion

        #region ** Methods

        public static DocumentToolbar Instance()
        {
            if (null == m_instance)
            {
                m_instance = new DocumentToolbar();
            }

            return m_instance;
        }

        /// <summary>
        /// Skipped until create has set m_items. After that, the current document goes to the
        /// shared zoom command.
        /// </summary>
        public override void Update()
        {
            if (null == m_items) return;

            setDocument();
        } //method

        /// <summary>
        /// The change command is created first because both step commands take it in their
        /// constructors. Reversing the order would hand them null.
        /// </summary>
        protected override void createCommand()
        {
            m_changeZoomCommand = new ChangeZoomCommand();

            m_increaseZoomCommand = new IncreaseZoomCommand(m_changeZoomCommand);
            m_decreaseZoomCommand = new DecreaseZoomCommand(m_changeZoomCommand);
        }

        protected override void create()
        {
            List<ToolStripItem> cellOfGrid = new List<ToolStripItem>();

            cellOfGrid.AddRange(createZoomToolStripButton());

            m_items = cellOfGrid.ToArray();
        } //method

        #endregion

        #region ** Local methods

        /// <summary>
        /// Only the shared change command needs the document, since zoom in and zoom out act
        /// through it.
        /// </summary>
        private void setDocument()
        {
            m_changeZoomCommand.Document = m_document;
        } //method

        /// <summary>
        /// Order on the toolbar: a separator, zoom out, zoom in, then the combo box.
        /// </summary>
        private ToolStripItem[] createZoomToolStripButton()
        {
            ToolStripItem[] items;
            items = new ToolStripItem[] {
                createToolStripSeparator(),
                createDecreaseZoomToolStripButton(),
                createIncreaseZoomToolStripButton(),
                createZoomToolStripComboBox()
            };

            return items;
        } //method

        private MyToolStripButton createIncreaseZoomToolStripButton()
        {
            MyToolStripButton button =
                    createMyToolStripButton(Resource.ZOOMIN, "zoom_in.png", m_increaseZoomCommand);
            return button;
        } //method

        private MyToolStripButton createDecreaseZoomToolStripButton()
        {
            MyToolStripButton button =
                    createMyToolStripButton(Resource.ZOOMOUT, "zoom_out.png", m_decreaseZoomCommand);
            return button;
        } //method

        /// <summary>
        /// The zoom-specific combo box is returned as its base type. It shares the same change
        /// command as the buttons, so both the buttons and the box drive one zoom setting.
        /// </summary>
        private MyToolStripComboBox createZoomToolStripComboBox()
        {
            MyToolStripComboBoxForZoom comboBox =
                createMyToolStripComboBoxForZoom(Resource.ZOOM, m_changeZoomCommand);
            return comboBox;
        }

        #endregion
    } //class

} //namespace
