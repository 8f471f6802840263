/*
 * Builds the right-click menu for a multi-selection of text blocks and keeps its commands pointed
 * at the current document and selection. The commands are made once in createCommand and bound to
 * menu items by specialCreate or specialCreateForFiller. Each Update then gives every command the
 * document presenter. Text commands get the selected blocks, while the fill, stroke and line-width
 * commands get a new list of shapes wrapping each block's bordered rectangle. Instance hands out
 * one shared menu.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Context menu for several selected text blocks: font, alignment, border, edit state and the
    /// colours of the blocks' frames.
    /// </summary>
    public class TextsContextMenu : UIElementsContextMenu
    {
        /// <summary>
        /// Single shared menu; only the presenter from the first Instance call ever reaches the
        /// constructor.
        /// </summary>
        private static TextsContextMenu s_instance;

        /// <summary>
        /// Each command is created once and kept, so menu items stay bound to the same objects
        /// while Update only changes what they act on.
        /// </summary>
        private ChangeFontsCommand m_changeFontsCommand;
        /// <summary>
        /// The three align commands are one class told apart by the HorizontalAlignment given to
        /// the constructor, one per entry of the Align submenu.
        /// </summary>
        private ChangeTextAlignsCommand m_changeAlignLeftCommand;
        private ChangeTextAlignsCommand m_changeAlignCenterCommand;
        private ChangeTextAlignsCommand m_changeAlignRightCommand;
        private ChangeShowBordersCommand m_changeShowBordersCommand;
        private ChangeTextsStatesCommand m_changeTextsStatesCommand;
        /// <summary>
        /// This and the next four commands act on the frame shapes built in setShapes, not on the
        /// text blocks.
        /// </summary>
        private ChangeFillColorsCommand m_changeFillColorsCommand;
        private ChangeIsFillsCommand m_changeIsFillsCommand;
        private ChangeStrokeColorsCommand m_changeStrokeColorsCommand;
        private ChangeIsStrokesCommand m_changeIsStrokesCommand;
        private ChangeLineWidthsCommand m_changeLineWidthsCommand;

        public TextsContextMenu(MainAppPresenter appPresenter)
            : base(appPresenter)
        {
        }

        /// <summary>
        /// A list holding anything but text blocks is rejected as a whole and leaves the previous
        /// selection in place; null clears the selection.
        /// </summary>
        public override List<UIElement> UIElements
        {
            get { return base.UIElements; }
            set
            {
                if (null != value)
                {
                    // Every element is checked before anything is stored, so an empty list passes
                    // and one wrong element among many rejects the whole list.
                    for (int i = 0; i < value.Count; i++)
                    {
                        if (!(value[i].Body is TextBlockWithCarriage))
                        {
                            throw new ArgumentException("not valid type");
                        }
                    }
                }
                // Reached only when the list is null or every body is a TextBlockWithCarriage,
                // which setShapes relies on for its as cast.
                base.UIElements = value;
            }
        }

        /// <summary>
        /// Creates the shared menu lazily; appPresenter is ignored on later calls, so callers get
        /// the menu built with the first presenter.
        /// </summary>
        public static UIElementsContextMenu Instance(MainAppPresenter appPresenter)
        {
            if (null == s_instance)
            {
                s_instance = new TextsContextMenu(appPresenter);
            }
            return s_instance;
        }

        public override void Update()
        {
            // Nothing is wired before the items exist.
            if (null == m_items)
            {
                return;
            }
            // The base update runs first; the three setters then read m_docPresenter and
            // m_elements as it leaves them.
            base.Update();
            setDocumentPresenter();
            setTextBlocks();
            // Runs last and rebuilds the frame shapes from the current elements on each update.
            setShapes();
        }

        protected override void createCommand()
        {
            // These commands have to exist before specialCreate builds the items around them.
            base.createCommand();
            m_changeFontsCommand = new ChangeFontsCommand();
            // Three instances of the same command class, one per alignment value.
            m_changeAlignLeftCommand = new ChangeTextAlignsCommand(HorizontalAlignment.Left);
            m_changeAlignCenterCommand = new ChangeTextAlignsCommand(HorizontalAlignment.Center);
            m_changeAlignRightCommand = new ChangeTextAlignsCommand(HorizontalAlignment.Right);
            m_changeShowBordersCommand = new ChangeShowBordersCommand();
            m_changeTextsStatesCommand = new ChangeTextsStatesCommand();
            m_changeFillColorsCommand = new ChangeFillColorsCommand();
            m_changeIsFillsCommand = new ChangeIsFillsCommand();
            m_changeStrokeColorsCommand = new ChangeStrokeColorsCommand();
            m_changeIsStrokesCommand = new ChangeIsStrokesCommand();
            m_changeLineWidthsCommand = new ChangeLineWidthsCommand();
        }

        /// <summary>
        /// The order here is the order shown in the menu; the separators split the text settings
        /// from the colour settings.
        /// </summary>
        protected override ToolStripItem[] specialCreate()
        {
            // Seven items: a separator, font, the align submenu, the border toggle, the edit-state
            // toggle, a second separator and the colour submenu.
            return new ToolStripItem[]
            {
                createToolStripSeparator(),
                createMyToolStripMenuItem(Properties.Resource.FONT, m_changeFontsCommand),
                createAlignToolStripMenuItem(),
                createMyToolStripMenuItem(Properties.Resource.SHOWBORDER, m_changeShowBordersCommand),
                createMyToolStripMenuItem(Properties.Resource.ISEDITBOX, m_changeTextsStatesCommand),
                createToolStripSeparator(),
                createColorToolStripMenuItem()
            };
        }

        protected override ToolStripItem[] specialCreateForFiller()
        {
            // Only font and alignment are offered here; border, edit state and the colour submenu
            // are left out, though Update still assigns their commands.
            return new ToolStripItem[]
            {
                createToolStripSeparator(),
                createMyToolStripMenuItem(Properties.Resource.FONT, m_changeFontsCommand),
                createAlignToolStripMenuItem()
            };
        }

        #region Create items

        private MyToolStripMenuItem createAlignToolStripMenuItem()
        {
            // The parent item has no command of its own; it only opens the submenu holding the
            // three alignment entries, each with its icon file name.
            MyToolStripMenuItem item = new MyToolStripMenuItem();
            item.DropDownItems.Add(createMyToolStripMenuItem(Properties.Resource.LEFT, "align_left.png", m_changeAlignLeftCommand));
            item.DropDownItems.Add(createMyToolStripMenuItem(Properties.Resource.CENTER, "align_center.png", m_changeAlignCenterCommand));
            item.DropDownItems.Add(createMyToolStripMenuItem(Properties.Resource.RIGHT, "align_right.png", m_changeAlignRightCommand));
            item.Text = Properties.Resource.ALIGN;
            return item;
        }

        /// <summary>
        /// The frames of the text blocks get the same colour submenu as rectangles: fill and
        /// stroke toggles, their colours, and line width.
        /// </summary>
        private MyToolStripMenuItem createColorToolStripMenuItem()
        {
            // Fill and stroke toggles come first, then their colours, then line width, which has
            // no icon.
            MyToolStripMenuItem item = new MyToolStripMenuItem();
            item.DropDownItems.AddRange(new ToolStripItem[]
            {
                createMyToolStripMenuItem(Properties.Resource.WITHFILL, "fill.png", m_changeIsFillsCommand),
                createMyToolStripMenuItem(Properties.Resource.WITHSTROKE, "stroke.png", m_changeIsStrokesCommand),
                createMyToolStripMenuItem(Properties.Resource.FILLCOLOR, "fill_color.png", m_changeFillColorsCommand),
                createMyToolStripMenuItem(Properties.Resource.STROKECOLOR, "stroke_color.png", m_changeStrokeColorsCommand),
                createMyToolStripMenuItem(Properties.Resource.LINEWIDTH, m_changeLineWidthsCommand)
            });
            item.Text = Properties.Resource.COLOR;
            return item;
        }

        #endregion

        #region Update commands

        private void setDocumentPresenter()
        {
            // All eleven commands share one presenter, so they act on the same document.
            m_changeFontsCommand.DocumentPresenter = m_docPresenter;
            m_changeAlignLeftCommand.DocumentPresenter = m_docPresenter;
            m_changeAlignCenterCommand.DocumentPresenter = m_docPresenter;
            m_changeAlignRightCommand.DocumentPresenter = m_docPresenter;
            m_changeShowBordersCommand.DocumentPresenter = m_docPresenter;
            m_changeTextsStatesCommand.DocumentPresenter = m_docPresenter;
            m_changeFillColorsCommand.DocumentPresenter = m_docPresenter;
            m_changeIsFillsCommand.DocumentPresenter = m_docPresenter;
            m_changeStrokeColorsCommand.DocumentPresenter = m_docPresenter;
            m_changeIsStrokesCommand.DocumentPresenter = m_docPresenter;
            m_changeLineWidthsCommand.DocumentPresenter = m_docPresenter;
        }

        private void setTextBlocks()
        {
            // Only the six text commands receive the selected blocks; the frame commands get
            // shapes from setShapes instead.
            m_changeFontsCommand.TextBlocks = m_elements;
            m_changeAlignLeftCommand.TextBlocks = m_elements;
            m_changeAlignCenterCommand.TextBlocks = m_elements;
            m_changeAlignRightCommand.TextBlocks = m_elements;
            m_changeShowBordersCommand.TextBlocks = m_elements;
            m_changeTextsStatesCommand.TextBlocks = m_elements;
        }

        private void setShapes()
        {
            // Stays null when nothing is selected, so the frame commands lose their targets along
            // with the selection; an empty selection yields an empty list instead.
            List<UIElement> shapes = null;
            if (null != m_elements)
            {
                // Shapes line up index for index with the text blocks. Each wraps the block's
                // bordered rectangle at the block's place and on its page.
                shapes = new List<UIElement>(m_elements.Count);
                for (int i = 0; i < m_elements.Count; i++)
                {
                    // With three blocks, for example, shapes[2] wraps the BorderedRect of
                    // m_elements[2] at m_elements[2].Location.
                    UIElement shape = new UIElement((m_elements[i].Body as TextBlockWithCarriage).BorderedRect, m_elements[i].Location);
                    // Copying the page places the shape on the same page as its block.
                    shape.Body.Page = m_elements[i].Body.Page;
                    shapes.Add(shape);
                }
            }
            // All five frame commands receive this same list object.
            m_changeFillColorsCommand.Shapes = shapes;
            m_changeIsFillsCommand.Shapes = shapes;
            m_changeStrokeColorsCommand.Shapes = shapes;
            m_changeIsStrokesCommand.Shapes = shapes;
            m_changeLineWidthsCommand.Shapes = shapes;
        }

        #endregion
    }
}
