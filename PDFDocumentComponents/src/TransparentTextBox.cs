using System;
using System.Drawing;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
    /// <summary>
    /// The in-place editor laid over the active text block of a page. It paints nothing of its
    /// own (the page shows through and the block draws its text, selection and caret); it takes
    /// the keyboard and the mouse and edits the block: typing, deleting, caret moves and
    /// selection. Every change of the text is recorded with a TextChangedCommand.
    /// </summary>
    public class TransparentTextBox : TextBox
    {
        #region Fields
        private TextBlockWithCarriage m_textBlock;
        private DocumentPresenter m_docPresenter;
        private bool m_selecting;
        #endregion

        #region Constructors
        public TransparentTextBox()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint
                | ControlStyles.AllPaintingInWmPaint, true);
            BackColor = Color.Transparent;
            BorderStyle = BorderStyle.None;
            Multiline = true;
            AcceptsReturn = true;
            // Ctrl+C, Ctrl+V and the like go on to the page's menus, which act on the block.
            ShortcutsEnabled = false;
            // Nor has it the edit menu Mono gives a text box: a right click shows the block's
            // menu, which the page sets as this box's ContextMenuStrip.
            ContextMenu = null;
            Cursor = Cursors.IBeam;
        }
        #endregion

        #region Properties
        /// <summary>
        /// The edited block; it becomes active with the caret at the end of its text.
        /// </summary>
        public TextBlockWithCarriage TextBlockWithCarriage
        {
            get
            {
                return m_textBlock;
            }
            set
            {
                m_textBlock = value;
                if (m_textBlock != null)
                {
                    m_textBlock.SetCaretPosition(m_textBlock.Text.Length, false);
                    m_textBlock.SetActiveState(true);
                }
            }
        }

        public DocumentPresenter DocumentPresenter
        {
            set { m_docPresenter = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Lays the box over the block: rect is the block's unscaled bordering rectangle.
        /// </summary>
        public void SetTexBoxLocationAndSize(RectangleF rect)
        {
            Rectangle bounds = Rectangle.Round(UIutility.ScaleRect(rect, getZoom()));
            bounds.Width = Math.Max(1, bounds.Width);
            bounds.Height = Math.Max(1, bounds.Height);
            Bounds = bounds;
        }

        /// <summary>
        /// A character typed while the page itself has the focus.
        /// </summary>
        public void KeyPressed(KeyPressEventArgs e)
        {
            processChar(e.KeyChar);
            e.Handled = true;
        }

        /// <summary>
        /// A click that activated the block; the location is relative to the block, zoomed.
        /// </summary>
        public void RaiseMouseClickEvent(MouseEventArgs e)
        {
            setCaretAt(e.Location, false);
            m_selecting = true;
        }

        /// <summary>
        /// A drag that began on the page goes on over the box; the location is relative to the
        /// box.
        /// </summary>
        public void RaiseMouseMoveEvent(MouseEventArgs e)
        {
            if (m_selecting)
            {
                setCaretAt(e.Location, true);
            }
        }

        public void RaiseMouseUpEvent(MouseEventArgs e)
        {
            if (m_selecting)
            {
                setCaretAt(e.Location, true);
            }
            m_selecting = false;
        }
        #endregion

        #region Overrides
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            processChar(e.KeyChar);
            e.Handled = true;
            base.OnKeyPress(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (m_textBlock != null && !e.Control && !e.Alt)
            {
                switch (e.KeyCode)
                {
                    case Keys.Left:
                    case Keys.Right:
                    case Keys.Up:
                    case Keys.Down:
                    case Keys.Home:
                    case Keys.End:
                        m_textBlock.MoveCaret(e.KeyCode, e.Shift);
                        refresh(RectangleF.Empty, m_textBlock.Size);
                        e.Handled = true;
                        break;
                    case Keys.Delete:
                        if (!ReadOnly)
                        {
                            edit(delegate { m_textBlock.DeleteCharacter(false); });
                        }
                        e.Handled = true;
                        break;
                }
            }
            base.OnKeyDown(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                setCaretAt(e.Location, (ModifierKeys & Keys.Shift) == Keys.Shift);
                m_selecting = true;
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && m_selecting)
            {
                setCaretAt(e.Location, true);
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            m_selecting = false;
            base.OnMouseUp(e);
        }
        #endregion

        #region Private methods
        private float getZoom()
        {
            if (m_docPresenter != null && m_docPresenter.Document != null)
            {
                return m_docPresenter.Document.LogZoom;
            }
            return 1f;
        }

        private void setCaretAt(Point location, bool extendSelection)
        {
            if (m_textBlock == null)
            {
                return;
            }
            float zoom = getZoom();
            int pos = m_textBlock.GetPositionAtPoint(new PointF(location.X / zoom, location.Y / zoom));
            m_textBlock.SetCaretPosition(pos, extendSelection);
            refresh(RectangleF.Empty, m_textBlock.Size);
        }

        /// <summary>
        /// Backspace deletes backwards, Enter breaks the line of a multiline block, and any other
        /// printable character replaces the selection. A formula field (ReadOnly) takes none.
        /// </summary>
        private void processChar(char c)
        {
            if (m_textBlock == null || ReadOnly)
            {
                return;
            }
            if (c == '\b')
            {
                edit(delegate { m_textBlock.DeleteCharacter(true); });
            }
            else if (c == '\r' || c == '\n')
            {
                if (m_textBlock.Multiline)
                {
                    edit(delegate
                    {
                        m_textBlock.DeleteSelectedText();
                        m_textBlock.AddTextInCurrentPosition("\n");
                    });
                }
            }
            else if (!char.IsControl(c))
            {
                edit(delegate
                {
                    m_textBlock.DeleteSelectedText();
                    m_textBlock.AddTextInCurrentPosition(c.ToString());
                });
            }
        }

        /// <summary>
        /// Runs an edit of the block; a change of the text is recorded for undo, the formula
        /// fields of the document are computed again and the page is repainted.
        /// </summary>
        private void edit(Action action)
        {
            PageControl view = Parent as PageControl;
            UIElement element = view != null ? view.PagePresenter.ActiveTextBlock : null;
            RectangleF oldRect = element != null ? element.GetUnScaledInvalidRectForElement() : RectangleF.Empty;
            SizeF oldSize = m_textBlock.Size;
            string oldText = m_textBlock.Text;
            TextChangedCommand command = null;
            if (element != null && m_docPresenter != null)
            {
                command = new TextChangedCommand(element);
                command.DocumentPresenter = m_docPresenter;
            }

            action();

            if (m_textBlock.Text != oldText)
            {
                if (command != null)
                {
                    command.Execute();
                }
                if (m_docPresenter != null && m_docPresenter.Document != null)
                {
                    m_docPresenter.Document.UpdateFormulaTextFieldsIfNeed(m_textBlock);
                    if (view != null && view.PagePresenter.ContainsFormulas)
                    {
                        view.Invalidate(true);
                    }
                }
            }
            refresh(oldRect, oldSize);
        }

        /// <summary>
        /// Repaints the block (and the area it had) and, when it changed its size, the border and
        /// this box.
        /// </summary>
        private void refresh(RectangleF oldRect, SizeF oldSize)
        {
            PageControl view = Parent as PageControl;
            if (view == null || view.PagePresenter.ActiveTextBlock == null)
            {
                return;
            }
            RectangleF rect = view.PagePresenter.ActiveTextBlock.GetUnScaledInvalidRectForElement();
            if (!oldRect.IsEmpty)
            {
                rect = RectangleF.Union(rect, oldRect);
            }
            view.UnScaledInvalidate(rect);
            if (m_textBlock.Size != oldSize)
            {
                view.PagePresenter.UpdateBorder();
                view.SetLocationAndSizeTextBox();
            }
            view.Update();
        }
        #endregion
    }
}
