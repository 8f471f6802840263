/*
 * Lets a table element on a page be moved and resized as a whole, and lets the user drag any of
 * its vertical or horizontal grid lines to change column widths or row heights. SetCursor asks
 * getPlacementAtPoint where the mouse is. When the base reports Center, this class tests the
 * table's lines and stores the hit line's number in m_index, together with CenterVertical or
 * CenterHorizontal. On mouse down, saveElementsRect calls saveParameters, which records the line's
 * current position and its allowed range. Mouse moves only shift endValue within that range, and
 * mouse up turns endValue - startValue into new cell sizes through setNewLine and a
 * CellsSizesChangedCommand. Other placements follow the base move/resize path, with each edge
 * checked so it does not land exactly on the opposite edge.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Drawing2D = System.Drawing.Drawing2D;

namespace PDFDocumentComponents
{
    /// <summary>
    /// The element's body must be a SingleTable; the casts with "as SingleTable" throughout the
    /// class rely on the check made in the constructor.
    /// </summary>
    internal class TableBorder : MoveResizeActiveBorderBase
    {
        /// <summary>
        /// Значение определяет какой именно столбец изменяется
        /// </summary>
        private int m_index;

        #region Какие-то коэффициенты на которые нужно скалировать

        /// <summary>
        /// Lowest position the dragged line may take, in the same units as startValue;
        /// saveParameters reads it from the table for the line at m_index.
        /// </summary>
        private float minBorderLine;

        /// <summary>
        /// Highest position the dragged line may take; on each mouse move, the center overrides
        /// clamp endValue into the range from minBorderLine to maxBorderLine.
        /// </summary>
        private float maxBorderLine;

        /// <summary>
        /// Position of the dragged line when the drag began, measured from the table's own origin;
        /// the guide-line drawing adds the element's location to it.
        /// </summary>
        private float startValue;

        /// <summary>
        /// Current position of the dragged line; it equals startValue until the mouse moves, and
        /// the difference between the two is applied to the cells on mouse up.
        /// </summary>
        private float endValue;

        #endregion

        /// <summary>
        /// Команда работы с изменением ячеек
        /// </summary>
        private CellsSizesChangedCommand command = null;

        internal TableBorder(DocumentPresenter docPresenter, UIElement element)
            : base(docPresenter, element)
        {
            // Rejects any element whose body is not a SingleTable, so the rest of the class can
            // treat the body as a table.
            if (!(element.Body is SingleTable))
            {
                throw new ArgumentException("not valid type");
            }
            SingleTable table = element.Body as SingleTable;

            // The structure handler clears the chosen line, and the size handler updates the
            // border and repaints the page.
            table.TableStructureChanged += new EventHandler(tableStructureChanged);
            table.SizeLessThenNeed += new EventHandler(sizeLessThenNeed);
        }

        /// <summary>
        /// Событие, которое говорит, что нужно пересчитать границу
        /// </summary>
        private void sizeLessThenNeed(object sender, EventArgs e)
        {
            // Update is called before RefreshView, so the repaint happens after the border has
            // been updated.
            Update();

            m_docPresenter.GetCurrentPagePresenter().RefreshView();
        }

        internal override RectangleF LeftTopRectanglePart
        {
            get
            {
                RectangleF rectangle = base.LeftTopRectanglePart;
                // Each handle is pushed outward by half the border width so it straddles the
                // frame; here both x and y drop by m_width/2, e.g. m_width 6 moves the top-left
                // handle 3 left and 3 up.
                rectangle.Location -= new SizeF(m_width / 2f, m_width / 2f);
                return rectangle;
            }
        }

        internal override RectangleF TopRectanglePart
        {
            get
            {
                RectangleF rectangle = base.TopRectanglePart;
                // Only the y coordinate changes: the top handle moves up by half the border width.
                rectangle.Location -= new SizeF(0, m_width / 2f);
                return rectangle;
            }
        }

        internal override RectangleF RightTopRectanglePart
        {
            get
            {
                RectangleF rectangle = base.RightTopRectanglePart;
                // Subtracting a negative x moves the handle right, so with m_width 6 the top-right
                // handle goes 3 right and 3 up.
                rectangle.Location -= new SizeF(-m_width / 2f, m_width / 2f);
                return rectangle;
            }
        }

        internal override RectangleF RightRectanglePart
        {
            get
            {
                RectangleF rectangle = base.RightRectanglePart;
                // The right handle moves outward only horizontally, by half the border width.
                rectangle.Location -= new SizeF(-m_width / 2f, 0);
                return rectangle;
            }
        }

        internal override RectangleF RightBottomRectanglePart
        {
            get
            {
                RectangleF rectangle = base.RightBottomRectanglePart;
                // Both components are negative, so the bottom-right handle moves right and down by
                // half the border width.
                rectangle.Location -= new SizeF(-m_width / 2f, -m_width / 2f);
                return rectangle;
            }
        }

        internal override RectangleF BottomRectanglePart
        {
            get
            {
                RectangleF rectangle = base.BottomRectanglePart;
                // The bottom handle moves down by half the border width.
                rectangle.Location -= new SizeF(0, -m_width / 2f);
                return rectangle;
            }
        }

        internal override RectangleF LeftBottomRectanglePart
        {
            get
            {
                RectangleF rectangle = base.LeftBottomRectanglePart;
                // The bottom-left handle moves left and down by half the border width.
                rectangle.Location -= new SizeF(m_width / 2f, -m_width / 2f);
                return rectangle;
            }
        }

        internal override RectangleF LeftRectanglePart
        {
            get
            {
                RectangleF rectangle = base.LeftRectanglePart;
                // The left handle moves left by half the border width.
                rectangle.Location -= new SizeF(m_width / 2f, 0);
                return rectangle;
            }
        }

        internal override RectangleF CenterRectanglePart
        {
            get
            {
                // The center part is the element rectangle itself, without the outward shift
                // applied to the edge handles.
                RectangleF rectangle = m_rect;
                return rectangle;
            }
        }

        internal override RectangleF AnotherRectanglePart
        {
            get
            {
                RectangleF rectangle = m_rect;
                // Grows the rectangle by m_width on every side, e.g. a 100 by 40 rect with m_width
                // 6 becomes 112 by 52, so it covers the whole border band.
                rectangle.Inflate(m_width, m_width);
                return rectangle;
            }
        }

        internal override void DoActionOnMouseDown(Point mouseLocation)
        {
            base.DoActionOnMouseDown(mouseLocation);

            // saveParameters inside this call reads m_placement and m_index, which must already
            // have been chosen through getPlacementAtPoint while hovering.
            saveElementsRect();

            computeRect();

            // The preview starts from the unchanged rectangle, so a click without movement shows
            // the current outline.
            m_newRect = Rect;
        }

        internal override void DoActionOnMouseMove(PointF offset, bool isShiftPressed)
        {
            // The rectangle passed in is m_elementRect saved at mouse down, so each move is
            // computed from that starting rectangle, not from the previous preview.
            m_newRect = computeNewParameters(m_elementRect, offset, isShiftPressed);
        }

        internal override void DrawElementContour(Graphics graphics)
        {
            // During a line drag the table outline is not redrawn; only the guide line at endValue
            // is shown. Other drags preview the rectangle being computed.
            if (Placement.CenterVertical == m_placement || Placement.CenterHorizontal == m_placement)
            {
                drawBorderRect(graphics);
            }
            else
            {
                drawBorderRect(graphics, m_newRect);
            }
        }

        internal override void DoActionOnMouseUp(bool isDragAndDrop, ref ChainPosition chainPosition,
            CommandsHistory commandsHistory)
        {
            // Line drag: the cell sizes are changed first, then the change is run through the
            // command and recorded, then the border state is rebuilt from the resized table. The
            // command used here is the one created by an earlier saveCommand call.
            if (Placement.CenterVertical == m_placement || Placement.CenterHorizontal == m_placement)
            {
                // Устанавливаем новую линию
                setNewLine();

                // Вызываем команду, которая установит размеры ячеек в таблицу результатов
                command.Execute();

                // Only a command that reports it ran is linked into the history chain, and
                // chainPosition is then reset to None for the caller.
                if (command.Executed)
                {
                    SetChainPosition(chainPosition, commandsHistory);
                    chainPosition = ChainPosition.None;
                }

                // Сохраняем команду
                saveCommand();

                // The rectangle is rebuilt from the table's new size before any position
                // correction is made.
                computeRect();
                m_newRect = Rect;

                // Moving the first line changes column or row 0 by -offset, so the element is
                // shifted by +offset to keep the other lines where they were. For example,
                // dragging the left line from 0 to 8 narrows column 0 by 8 and moves the table 8
                // to the right, leaving its right edge in place.
                if (m_index == 0)
                {
                    RectangleF rect = m_rect;
                    float offset = endValue - startValue;

                    switch (m_placement)
                    {
                        case Placement.CenterVertical:
                            rect.Location = new PointF(rect.Left + offset, rect.Top);
                            break;
                        case Placement.CenterHorizontal:
                            rect.Location = new PointF(rect.Left, rect.Top + offset);
                            break;
                    }

                    // With a center placement, setNewRect has no matching case, so it only applies
                    // this location and size.
                    setNewRect(rect);

                    // The base mouse-up handler runs on this path only when the element itself was
                    // moved.
                    base.DoActionOnMouseUp(isDragAndDrop, ref chainPosition, commandsHistory);
                }

                // в противном случае получается, когда идёт множественное изменение таблицы

                saveElementsRect();
                // For any line, saveElementsRect has just reread the limits and reset startValue
                // and endValue to the line's new position, so the guide line disappears and a
                // following drag starts from there; the rect is recomputed to match the resized
                // table.
                computeRect();
                m_newRect = Rect;
            }
            else
            {
                // A move or resize applies the previewed rectangle. m_newRect is then cleared, and
                // an empty rectangle makes any later setNewRect call return without changes.
                setNewRect(m_newRect);
                m_newRect = RectangleF.Empty;

                base.DoActionOnMouseUp(isDragAndDrop, ref chainPosition, commandsHistory);
            }
        }

        public override void SetCursor(Point mouseLocation)
        {
            // Placement is recomputed for every mouse position; this also refreshes m_index for
            // the next drag.
            m_placement = GetPlacement(mouseLocation);

            if (m_placement != Placement.Center)
            {
                CursorState.SetCorrectCursorState(m_placement, m_docPresenter.GetPagePresenter(m_page));
            }
            else
            {
                // Inside the table, away from any handle or line, the text cursor is shown.
                Cursor cur = Cursors.IBeam;
                m_docPresenter.GetPagePresenter(m_page).SetCursorView(cur);
            }
        }

        /// <summary>
        /// Определяет осуществляется ли в элементе действие на границе
        /// </summary>
        internal bool IsBorderAction()
        {
            // Only the two line-drag placements count; moving or resizing the whole table returns
            // false.
            if (m_placement == Placement.CenterVertical)
            {
                return true;
            }

            if (m_placement == Placement.CenterHorizontal)
            {
                return true;
            }

            return false;
        }

        protected void setNewLine()
        {
            switch (m_placement)
            {
                case Placement.CenterVertical:
                    SingleTable tableVertical = m_element.Body as SingleTable;
                    // Signed distance the vertical line moved since the drag began: positive means
                    // it moved right.
                    float scalingFactorVertical = endValue - startValue;

                    // Первый случай, когда m_index = 0, получается когда перемещаем самую первую линию в таблице
                    if (m_index == 0)
                    {
                        // The first line only borders column 0. Moving it right by d narrows that
                        // column by d, e.g. width 50 with d = 10 becomes 40.
                        float columnWidthVertical = tableVertical.GetColumnWidth(m_index);

                        columnWidthVertical -= scalingFactorVertical;

                        // A result of zero or less is dropped, and the width then stays as it was.
                        if (0 < columnWidthVertical)
                        {
                            tableVertical.SetColumnWidth(m_index, columnWidthVertical, false);
                        }
                    }

                    // Когда изменяется данная граница
                    if (0 < m_index && m_index < tableVertical.Columns)
                    {
                        // первый столбец
                        float firstColumnWidth = tableVertical.GetColumnWidth(m_index - 1);
                        // A middle line trades width between its two neighbours, so the table's
                        // total width is kept; e.g. columns 50 and 60 with the line moved by +10
                        // become 60 and 50.
                        firstColumnWidth += scalingFactorVertical;

                        // второй столбец
                        float secondColumnWidth = tableVertical.GetColumnWidth(m_index);
                        secondColumnWidth -= scalingFactorVertical;

                        // If either width would be zero or negative, neither column is changed.
                        if (0 < firstColumnWidth && 0 < secondColumnWidth)
                        {
                            tableVertical.SetPairColumnsWidth(m_index - 1, m_index, firstColumnWidth, secondColumnWidth);
                        }
                    }

                    // Так же как и в первом случае последний столбик может быть чуть другим
                    if (m_index == tableVertical.Columns)
                    {
                        // The last line has index Columns and borders only column Columns-1, which
                        // widens by the distance moved; e.g. moving it by -15 turns a width of 70
                        // into 55.
                        float columnWidthVertical = tableVertical.GetColumnWidth(m_index - 1);

                        columnWidthVertical += scalingFactorVertical;

                        if (0 < columnWidthVertical)
                        {
                            tableVertical.SetColumnWidth(m_index - 1, columnWidthVertical, false);
                        }
                    }
                    break;
                case Placement.CenterHorizontal:
                    SingleTable tableHorizontal = m_element.Body as SingleTable;
                    // Rows follow the same scheme as columns, using the vertical distance: a
                    // positive value means the line moved down.
                    float scalingFactorHorizontal = endValue - startValue;

                    // Первый случай, когда m_index = 0, получается когда перемещаем самую первую линию в таблице
                    if (m_index == 0)
                    {
                        // The first horizontal line borders only row 0, which shrinks when the
                        // line moves down.
                        float rowHeight = tableHorizontal.GetRowHeight(m_index);

                        rowHeight -= scalingFactorHorizontal;

                        if (0 < rowHeight)
                        {
                            tableHorizontal.SetRowHeight(m_index, rowHeight, false);
                        }
                    }

                    // Когда изменяется данная граница
                    if (0 < m_index && m_index < tableHorizontal.Rows)
                    {
                        // первая строка
                        float firstRowHeight = tableHorizontal.GetRowHeight(m_index - 1);
                        // The row above gains what the row below loses, so the total height is
                        // kept.
                        firstRowHeight += scalingFactorHorizontal;

                        // вторая строка
                        float secondRowHeight = tableHorizontal.GetRowHeight(m_index);
                        secondRowHeight -= scalingFactorHorizontal;

                        if (0 < firstRowHeight && 0 < secondRowHeight)
                        {
                            tableHorizontal.SetPairRowsHeight(m_index - 1, m_index, firstRowHeight, secondRowHeight);
                        }
                    }

                    // Так же как и в первом случае последняя строка может быть чуть другой
                    if (m_index == tableHorizontal.Rows)
                    {
                        // The last horizontal line has index Rows and changes only the bottom row,
                        // by the distance moved.
                        float rowHeight = tableHorizontal.GetRowHeight(m_index - 1);

                        rowHeight += scalingFactorHorizontal;

                        if (0 < rowHeight)
                        {
                            tableHorizontal.SetRowHeight(m_index - 1, rowHeight, false);
                        }
                    }
                    break;
            }
        }

        protected void setNewRect(RectangleF newRect)
        {
            // An empty rect, as left in m_newRect after each non-line mouse up, makes this a
            // no-op.
            if (newRect.IsEmpty)
            {
                return;
            }

            // The bordering rect from before the change is kept, so the edge opposite the dragged
            // handle can be pinned back.
            RectangleF oldRect = m_element.BorderingRect();

            m_element.Location = newRect.Location;
            m_element.Body.Size = newRect.Size;
            // The bordering rect is read back after the change; if the edge opposite the handle
            // ended up somewhere else, the cases below shift the element back.
            newRect = m_element.BorderingRect();

            // Center and the two line placements have no case here, so for them only the location
            // and size above are applied.
            switch (m_placement)
            {
                case Placement.Top:
                    if (oldRect.Bottom != newRect.Bottom)
                    {
                        // Dragging the top handle must leave the bottom in place: if the bottom
                        // ended 5 lower than before, the element is moved up by 5.
                        float top = newRect.Location.Y - (newRect.Bottom - oldRect.Bottom);
                        m_element.Location = new PointF(m_element.Location.X, top);
                    }
                    break;
                case Placement.Bottom:
                    if (oldRect.Top != newRect.Top)
                    {
                        // This is the mirror case: the top edge is pinned while the bottom handle
                        // moves.
                        float top = newRect.Location.Y - (newRect.Top - oldRect.Top);
                        m_element.Location = new PointF(m_element.Location.X, top);
                    }
                    break;
                case Placement.Left:
                    if (oldRect.Right != newRect.Right)
                    {
                        // Dragging the left handle pins the right edge by shifting x by the
                        // difference of the right edges.
                        float left = newRect.Location.X - (newRect.Right - oldRect.Right);
                        m_element.Location = new PointF(left, m_element.Location.Y);
                    }
                    break;
                case Placement.Right:
                    if (oldRect.Left != newRect.Left)
                    {
                        // Dragging the right handle pins the left edge in the same way.
                        float left = newRect.Location.X - (newRect.Left - oldRect.Left);
                        m_element.Location = new PointF(left, m_element.Location.Y);
                    }
                    break;
                case Placement.LeftTop:
                    // Corner handles pin both opposite edges, one axis after the other; the second
                    // assignment keeps the X set by the first.
                    if (oldRect.Right != newRect.Right)
                    {
                        float left = newRect.Location.X - (newRect.Right - oldRect.Right);
                        m_element.Location = new PointF(left, m_element.Location.Y);
                    }
                    if (oldRect.Bottom != newRect.Bottom)
                    {
                        float top = newRect.Location.Y - (newRect.Bottom - oldRect.Bottom);
                        m_element.Location = new PointF(m_element.Location.X, top);
                    }
                    break;
                case Placement.RightBottom:
                    if (oldRect.Left != newRect.Left)
                    {
                        float left = newRect.Location.X - (newRect.Left - oldRect.Left);
                        m_element.Location = new PointF(left, m_element.Location.Y);
                    }
                    if (oldRect.Top != newRect.Top)
                    {
                        float top = newRect.Location.Y - (newRect.Top - oldRect.Top);
                        m_element.Location = new PointF(m_element.Location.X, top);
                    }
                    break;
                case Placement.RightTop:
                    if (oldRect.Left != newRect.Left)
                    {
                        float left = newRect.Location.X - (newRect.Left - oldRect.Left);
                        m_element.Location = new PointF(left, m_element.Location.Y);
                    }
                    if (oldRect.Bottom != newRect.Bottom)
                    {
                        float top = newRect.Location.Y - (newRect.Bottom - oldRect.Bottom);
                        m_element.Location = new PointF(m_element.Location.X, top);
                    }
                    break;
                case Placement.LeftBottom:
                    if (oldRect.Right != newRect.Right)
                    {
                        float left = newRect.Location.X - (newRect.Right - oldRect.Right);
                        m_element.Location = new PointF(left, m_element.Location.Y);
                    }
                    if (oldRect.Top != newRect.Top)
                    {
                        float top = newRect.Location.Y - (newRect.Top - oldRect.Top);
                        m_element.Location = new PointF(m_element.Location.X, top);
                    }
                    break;
            }
        }

        protected override void Initialize()
        {
            m_brushColor = Color.LightBlue;
        }

        /// <summary>
        /// Изображает грани (части) границы
        /// </summary>
        /// <param name="graphics">графический контекст для вывода</param>
        /// <param name="rect">прямоугольник в котором вывыодим</param>
        protected override void drawBorderingPart(Graphics graphics, RectangleF rect)
        {
            // The graphics state is saved so that the clip exclusion below is undone by Restore at
            // the end.
            Drawing2D.GraphicsState gs = graphics.Save();

            Pen penDash = new Pen(Color.Green);

            RectangleF rectOutside = new RectangleF(rect.X, rect.Y, rect.Size.Width, rect.Size.Height);
            rectOutside.Inflate(2, 2);
            // The 2-unit margin is added in document units, and then the whole rect is scaled to
            // screen units by LogZoom.
            rectOutside = UIutility.ScaleRect(rectOutside, LogZoom);
            
            RectangleF rectInside = rectOutside;
            // rectInside is built from the scaled rectOutside and ends m_width - 2 beyond it on
            // every side; e.g. with m_width 6 it is 4 screen units larger all round.
            rectInside.Inflate(m_width, m_width);
            rectInside.Inflate(-2, -2);

            Region region = new Region(rectOutside);
            
            // With rectOutside excluded from the clip, only the band between the two rectangles
            // can be painted, so the fill does not cover the table.
            graphics.ExcludeClip(region);

            penDash.DashStyle = Drawing2D.DashStyle.Solid;
            penDash.LineJoin = Drawing2D.LineJoin.Round;

            // Alpha 100 out of 255 keeps the band translucent.
            Color brushColor = Color.FromArgb(100, Color.PowderBlue);

            graphics.FillRectangle(new SolidBrush(brushColor), rectInside.X, rectInside.Y, rectInside.Width,
                                   rectInside.Height);
            graphics.DrawRectangle(penDash, rectInside.X, rectInside.Y, rectInside.Width, rectInside.Height);

            // The same pen, now dashed, draws the outline of rectOutside.
            penDash.DashStyle = Drawing2D.DashStyle.Dash;

            graphics.DrawRectangle(penDash, rectOutside.X, rectOutside.Y, rectOutside.Width, rectOutside.Height);

            penDash.Dispose();

            graphics.Restore(gs);
        }

        protected override void saveElementsRect()
        {
            base.saveElementsRect();
            // Line-drag parameters are saved together with the element rectangle, so every call to
            // saveElementsRect also refreshes startValue, endValue and the limits for the current
            // m_placement and m_index.
            saveParameters();
        }

        protected override void revertElementsRect()
        {
            base.revertElementsRect();
        }

        /// <summary>
        /// Сохраняет команду с предыдущими размерами ячеек, если что-то было меняется
        /// </summary>
        protected override void saveCommand()
        {
            base.saveCommand();

            command = null;

            // A fresh command object replaces the previous one and holds the presenter and the
            // table element; DoActionOnMouseUp executes it after the next line drag.
            CellsSizesChangedCommand newCommand = new CellsSizesChangedCommand();

            newCommand.DocumentPresenter = m_docPresenter;
            newCommand.Table = m_element;

            command = newCommand;
        }

        protected override Placement getPlacementAtPoint(Point mouseLocation)
        {
            // The table's lines are looked for only when the base reports Center, so the outer
            // handles take priority over lines near the table's edge.
            Placement placement = base.getPlacementAtPoint(mouseLocation);

            if (Placement.Center == placement)
            {
                SingleTable table = m_element.Body as SingleTable;

                // проверка первой левой линии в таблице
                if (0 != table.Columns)
                {
                    // Cell (0,0) gives the position of the table's first vertical line; Rect's
                    // top-left corner turns it into the same coordinates as the mouse test below.
                    PointF elementLocation = table.GetElementLocation(0, 0);

                    PointF pt = PointF.Empty;
                    pt.X = Rect.Left + elementLocation.X;
                    pt.Y = Rect.Top + elementLocation.Y;

                    RectangleF newMouseRect = new RectangleF(pt, SizeF.Empty);

                    // The zero-size rect widened by 2 on each side gives a hit zone 4 units wide,
                    // centred on the line and as tall as the table.
                    newMouseRect.Inflate(2, 0);

                    SizeF size = table.Size;
                    newMouseRect.Height = size.Height;

                    // в противном случае получается близкое расположение курсоров и очень легко попасть куда-то не туда
                    if (newMouseRect.Contains(mouseLocation))
                    {
                        // ячейка у которой у левой границы) которую мы хотим изменить
                        m_index = 0;
                        placement = Placement.CenterVertical;
                        // The first hit returns at once. Vertical lines are tested before
                        // horizontal ones, so where two lines cross, the vertical line is chosen.
                        return placement;
                    }
                }

                // проверка на вторую левую линию в таблице
                for (int i = 1; i < table.Columns; i++)
                {
                    // GetElementLocation takes row then column: row 0 of column i gives the left
                    // edge of column i, which is line i, between columns i-1 and i.
                    PointF elementLocation = table.GetElementLocation(0, i);

                    PointF pt = PointF.Empty;
                    pt.X = Rect.Left + elementLocation.X;
                    pt.Y = Rect.Top + elementLocation.Y;

                    RectangleF newMouseRect = new RectangleF(pt, SizeF.Empty);

                    // For example, with Rect.Left 100 and the cell at x 40, the zone covers 138 <=
                    // x < 142.
                    newMouseRect.Inflate(2, 0);

                    SizeF size = table.Size;
                    newMouseRect.Height = size.Height;

                    // в противном случае получается близкое расположение курсоров и очень легко попасть куда-то не туда
                    if (newMouseRect.Contains(mouseLocation))
                    {
                        // ячейка у которой у левой границы) которую мы хотим изменить
                        m_index = i;
                        placement = Placement.CenterVertical;
                        return placement;
                    }
                }

                // последняя ячейка с правой линией в таблице
                if (0 != table.Columns)
                {
                    PointF elementLocation = table.GetElementLocation(0, 0);

                    // The right edge of the table has no cell of its own, so it is placed at the
                    // first cell's x plus the table width; a hit sets m_index to Columns, one past
                    // the last column.
                    elementLocation.X += table.Size.Width;

                    PointF pt = PointF.Empty;
                    pt.X = Rect.Left + elementLocation.X;
                    pt.Y = Rect.Top + elementLocation.Y;

                    RectangleF newMouseRect = new RectangleF(pt, SizeF.Empty);

                    newMouseRect.Inflate(2, 0);

                    SizeF size = table.Size;
                    newMouseRect.Height = size.Height;

                    // в противном случае получается близкое расположение курсоров и очень легко попасть куда-то не туда
                    if (newMouseRect.Contains(mouseLocation))
                    {
                        // ячейка у которой у левой границы) которую мы хотим изменить
                        m_index = table.Columns;
                        placement = Placement.CenterVertical;
                        return placement;
                    }
                }


                // проверка первой горизонтальной линии
                if (0 != table.Rows)
                {
                    // Horizontal lines follow the same steps, with a zone 4 units tall that spans
                    // the table's width.
                    PointF elementLocation = table.GetElementLocation(0, 0);

                    PointF pt = PointF.Empty;
                    pt.X = Rect.Left + elementLocation.X;
                    pt.Y = Rect.Top + elementLocation.Y;

                    RectangleF newMouseRect = new RectangleF(pt, SizeF.Empty);

                    newMouseRect.Inflate(0, 2);

                    SizeF size = table.Size;
                    newMouseRect.Width = size.Width;

                    // в противном случае получается близкое расположение курсоров и очень легко попасть куда-то не туда
                    if (newMouseRect.Contains(mouseLocation))
                    {
                        m_index = 0;
                        placement = Placement.CenterHorizontal;
                        return placement;
                    }
                }

                // проверки остальных линий
                for (int i = 1; i < table.Rows; i++)
                {
                    // Cell (i,0) gives the top of row i, which is line i, between rows i-1 and i.
                    PointF elementLocation = table.GetElementLocation(i, 0);

                    PointF pt = PointF.Empty;
                    pt.X = Rect.Left + elementLocation.X;
                    pt.Y = Rect.Top + elementLocation.Y;

                    RectangleF newMouseRect = new RectangleF(pt, SizeF.Empty);

                    newMouseRect.Inflate(0, 2);

                    SizeF size = table.Size;
                    newMouseRect.Width = size.Width;

                    // в противном случае получается близкое расположение курсоров и очень легко попасть куда-то не туда
                    if (newMouseRect.Contains(mouseLocation))
                    {
                        m_index = i;
                        placement = Placement.CenterHorizontal;
                        return placement;
                    }
                }

                // проверка последней горизонтальной линии
                if (0 != table.Rows)
                {
                    PointF elementLocation = table.GetElementLocation(0, 0);

                    // The bottom edge lies at the first cell's y plus the table height; a hit sets
                    // m_index to Rows.
                    elementLocation.Y += table.Size.Height;

                    PointF pt = PointF.Empty;
                    pt.X = Rect.Left + elementLocation.X;
                    pt.Y = Rect.Top + elementLocation.Y;

                    RectangleF newMouseRect = new RectangleF(pt, SizeF.Empty);

                    newMouseRect.Inflate(0, 2);

                    SizeF size = table.Size;
                    newMouseRect.Width = size.Width;

                    // в противном случае получается близкое расположение курсоров и очень легко попасть куда-то не туда
                    if (newMouseRect.Contains(mouseLocation))
                    {
                        m_index = table.Rows;
                        placement = Placement.CenterHorizontal;
                        return placement;
                    }
                }
            }

            // Any other base placement is returned unchanged, and m_index keeps its previous
            // value.
            return placement;
        }

        protected override RectangleF computeNewParametersForTop(RectangleF rect, PointF offset, bool isShiftPressed)
        {
            RectangleF tempRect = base.computeNewParametersForTop(rect, offset, isShiftPressed);
            // Each single-edge override lets the base compute the rect and then stops the moved
            // edge from landing exactly on the opposite edge.
            tempRect = recalculateIfEmpty_Top(tempRect);
            return tempRect;
        }

        protected override RectangleF computeNewParametersForBottom(RectangleF rect, PointF offset, bool isShiftPressed)
        {
            RectangleF tempRect = base.computeNewParametersForBottom(rect, offset, isShiftPressed);
            tempRect = recalculateIfEmpty_Bottom(tempRect);
            return tempRect;
        }

        protected override RectangleF computeNewParametersForRight(RectangleF rect, PointF offset, bool isShiftPressed)
        {
            RectangleF tempRect = base.computeNewParametersForRight(rect, offset, isShiftPressed);
            tempRect = recalculateIfEmpty_Right(tempRect);
            return tempRect;
        }

        protected override RectangleF computeNewParametersForLeft(RectangleF rect, PointF offset, bool isShiftPressed)
        {
            RectangleF tempRect = base.computeNewParametersForLeft(rect, offset, isShiftPressed);
            tempRect = recalculateIfEmpty_Left(tempRect);
            return tempRect;
        }

        protected override RectangleF computeNewParametersForLeftTop(RectangleF rect, PointF offset,
                                                                     bool isShiftPressed)
        {
            RectangleF tempRect = base.computeNewParametersForLeftTop(rect, offset, isShiftPressed);
            // Corner handles apply both guards, the horizontal one first.
            tempRect = recalculateIfEmpty_Left(tempRect);
            tempRect = recalculateIfEmpty_Top(tempRect);
            return tempRect;
        }

        protected override RectangleF computeNewParametersForRightBottom(RectangleF rect, PointF offset,
                                                                         bool isShiftPressed)
        {
            RectangleF tempRect = base.computeNewParametersForRightBottom(rect, offset, isShiftPressed);
            tempRect = recalculateIfEmpty_Right(tempRect);
            tempRect = recalculateIfEmpty_Bottom(tempRect);
            return tempRect;
        }

        protected override RectangleF computeNewParametersForRightTop(RectangleF rect, PointF offset,
                                                                      bool isShiftPressed)
        {
            RectangleF tempRect = base.computeNewParametersForRightTop(rect, offset, isShiftPressed);
            tempRect = recalculateIfEmpty_Right(tempRect);
            tempRect = recalculateIfEmpty_Top(tempRect);
            return tempRect;
        }

        protected override RectangleF computeNewParametersForLeftBottom(RectangleF rect, PointF offset,
                                                                        bool isShiftPressed)
        {
            RectangleF tempRect = base.computeNewParametersForLeftBottom(rect, offset, isShiftPressed);
            tempRect = recalculateIfEmpty_Left(tempRect);
            tempRect = recalculateIfEmpty_Bottom(tempRect);
            return tempRect;
        }

        protected override RectangleF computeNewParametersForCenterVertical(RectangleF rect, PointF offset,
                                                                            bool isShiftPressed)
        {
            // The X component of the offset, as returned through ref, is what moves the vertical
            // line.
            recomputeOffsetForRight(rect, ref offset);
            
            // Получаем таблицу, для смещения(масштабирования) её линии
            SingleTable table = m_element.Body as SingleTable;

            // Получаем новое смещение (масштабированную линию)    
            endValue = startValue + offset.X;

            // если конечное значение (вычисленное по кнопке отпущения мыши) меньше минимального
            // то устанавливаем его в минимальное
            if (endValue < minBorderLine)
            {
                endValue = minBorderLine;
            }

            // если конечное значение больше максимального, то устанавливаем его равным максимального
            if (maxBorderLine < endValue)
            {
                // For example, startValue 50 and offset.X 60 give 110, which is lowered to a
                // maximum of 90.
                endValue = maxBorderLine;
            }

            // The element rectangle is returned unchanged, so a line drag does not alter the table
            // outline while the mouse moves.
            return rect;
        }

        protected override RectangleF computeNewParametersForCenterHorizontal(RectangleF rect, PointF offset,
                                                                              bool isShiftPressed)
        {
            // The Y component of the offset, as returned through ref, moves the horizontal line.
            recomputeOffsetForBottom(rect, ref offset);

            // Получаем таблицу, для смещения(масштабирования) её линии
            SingleTable table = m_element.Body as SingleTable;

            // Получаем новое смещение (масштабированную линию)
            endValue = startValue + offset.Y;

            // если конечное значение (вычисленное по кнопке отпущения мыши) меньше минимального
            // то устанавливаем его в минимальное
            if (endValue < minBorderLine)
            {
                // The line cannot go above the limit that saveParameters read for this row
                // boundary.
                endValue = minBorderLine;
            }

            // если конечное значение больше максимального, то устанавливаем его равным максимального
            if (maxBorderLine < endValue)
            {
                endValue = maxBorderLine;
            }

            // As for vertical lines, the table outline is left unchanged while the line is
            // dragged.
            return rect;
        }

        private RectangleF recalculateIfEmpty_Top(RectangleF newRect)
        {
            // A top edge dragged onto the element's current bottom would leave zero height, so the
            // rect becomes 1 high and ends at that bottom; e.g. bottom 200 gives y 199 and height
            // 1. Only exact equality is caught.
            float top = m_element.BorderingRect().Bottom;

            if (newRect.Top == top)
            {
                newRect.Location = new PointF(newRect.Location.X, top - 1);
                newRect.Height = 1;
            }

            return newRect;
        }

        private RectangleF recalculateIfEmpty_Bottom(RectangleF newRect)
        {
            // A bottom edge dragged onto the current top gives a 1-high rect starting at that top.
            float top = m_element.BorderingRect().Top;

            if (newRect.Bottom == top)
            {
                newRect.Location = new PointF(newRect.Location.X, top);
                newRect.Height = 1;
            }

            return newRect;
        }

        private RectangleF recalculateIfEmpty_Right(RectangleF newRect)
        {
            // A right edge dragged onto the current left gives a 1-wide rect starting at that left
            // edge.
            float left = m_element.BorderingRect().Left;

            if (newRect.Right == left)
            {
                newRect.Location = new PointF(left, newRect.Location.Y);
                newRect.Width = 1;
            }

            return newRect;
        }

        private RectangleF recalculateIfEmpty_Left(RectangleF newRect)
        {
            // A left edge dragged onto the current right gives a 1-wide rect ending there; e.g.
            // right 300 gives x 299 and width 1.
            float left = m_element.BorderingRect().Right;

            if (newRect.Left == left)
            {
                newRect.Location = new PointF(left - 1, newRect.Location.Y);
                newRect.Width = 1;
            }

            return newRect;
        }

        private void drawBorderRect(Graphics graphics, RectangleF rect)
        {
            Drawing2D.GraphicsState gs = graphics.Save();

            // The rect is scaled from document units to screen units before drawing.
            rect = UIutility.ScaleRect(rect, LogZoom);

            Pen pen = new Pen(Color.Black);
            pen.DashStyle = Drawing2D.DashStyle.Dash;

            Color color = Color.Blue;
            if (((m_element.Body as SingleTable)).ContainsNotOnlyEditBlock())
            {
                color= Color.White;
            }
            else
            {
                color = Color.Black;
            }

            color = Color.FromArgb(155, color);
            
            // Draws the dashed black outline of the rectangle being previewed.
            graphics.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);

            pen.Dispose();
            graphics.Restore(gs);
        }

        /// <summary>
        /// Изображает линии для перетягивания
        /// </summary>
        private void drawBorderRect(Graphics graphics)
        {
            // если конечные линии не равны начальной (то есть что-то происходило с этими линиями)
            if (startValue != endValue)
            {
                // линия, которая менялась вертикальная линия
                if (Placement.CenterVertical == m_placement)
                {
                    // This runs only while the line is away from where the drag began; startValue
                    // and endValue are equal after mouse down and again after mouse up, so no
                    // guide is drawn then.
                    drawBorderRect_BorderVertical(graphics);
                }

                // линия, которая менялась горизнотальная линия
                if (Placement.CenterHorizontal == m_placement)
                {
                    drawBorderRect_BorderHorizontal(graphics);
                }
            }
        }

        /// <summary>
        /// Рисует линии, которые сопровождают передвижение вертиклаьных линий в таблице
        /// </summary>
        private void drawBorderRect_BorderVertical(Graphics graphics)
        {
            // endValue is relative to the element, so the element's x is added before scaling;
            // e.g. element x 100, endValue 40 and LogZoom 1.5 give screen x 210.
            float startX = (m_element.Location.X + endValue)*LogZoom;

            float oY = (m_element.Location.Y)*LogZoom;
            // The guide spans the full height of the table body.
            float height = (m_element.Body.Size.Height)*LogZoom;

            PointF p1 = new PointF(startX, oY);
            PointF p2 = new PointF(startX, oY + height);

            Pen pen = new Pen(Color.Black);

            try
            {
                pen.DashStyle = Drawing2D.DashStyle.Dash;
                graphics.DrawLine(pen, p1, p2);
            }
            finally
            {
                if (pen != null)
                {
                    pen.Dispose();
                }
            }
        }

        /// <summary>
        /// Рисует линии, которые сопровождают передвижение горизонтальных линий в таблице
        /// </summary>
        private void drawBorderRect_BorderHorizontal(Graphics graphics)
        {
            // The element's y is added to the relative endValue before scaling, in the same way as
            // for vertical guides.
            float startY = (m_element.Location.Y + endValue)*LogZoom;

            float oX = (m_element.Location.X)*LogZoom;
            // The guide spans the full width of the table body.
            float width = (m_element.Body.Size.Width)*LogZoom;

            PointF p1 = new PointF(oX, startY);
            PointF p2 = new PointF(oX + width, startY);

            Pen pen = new Pen(Color.Black);

            try
            {
                pen.DashStyle = Drawing2D.DashStyle.Dash;
                graphics.DrawLine(pen, p1, p2);
            }
            finally
            {
                if (pen != null)
                {
                    pen.Dispose();
                }
            }
        }

        private void saveParameters()
        {
            // При манипуляциях с курсором мы высчитываем с какой линией(вертикальной или горизонтальной) идёт работа
            // В зависимости от чего высчитывается минимальное и максимальное значения,
            // а так же запоминается значение начальной линии на которую не подействовала работа курсора мыши

            switch (m_placement)
            {
                // Placements other than the two line drags leave the stored limits and positions
                // as they are.
                case Placement.CenterVertical:
                    // The limits and the current position come from the table for line m_index,
                    // which getPlacementAtPoint set. Both startValue and endValue take that
                    // position, so no movement is pending after this call.
                    SingleTable tableVertical = m_element.Body as SingleTable;

                    // Saves min and max of positions
                    minBorderLine = tableVertical.GetMinColumnLeft(m_index);
                    maxBorderLine = tableVertical.GetMaxColumnLeft(m_index);

                    // Saves current value
                    startValue = endValue = tableVertical.GetColumnLeft(m_index);

                    break;
                case Placement.CenterHorizontal:
                    // Row boundaries use the row-top queries in the same way as the column case
                    // above.
                    SingleTable tableHorizontal = m_element.Body as SingleTable;

                    // Saves min and max of positions
                    minBorderLine = tableHorizontal.GetMinRowTop(m_index);
                    maxBorderLine = tableHorizontal.GetMaxRowTop(m_index);

                    // Saves current value
                    startValue = endValue = tableHorizontal.GetRowTop(m_index);

                    break;
            }
        }

        private void tableStructureChanged(object sender, EventArgs e)
        {
            // After a change in structure, the stored line number could point past the columns or
            // rows that now exist, so the selection is cleared until the next SetCursor chooses
            // again.
            m_placement = Placement.NotIn;
            m_index = 0;
        }
    }
}
