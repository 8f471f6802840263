/*
 * Tab control whose tabs can be reordered by dragging with the left mouse button, and whose right
 * button selects the tab under the cursor. A left press caches every tab rectangle and starts a
 * drag that carries the pressed TabPage. While the drag runs, each drag-over hit-tests the cursor
 * against that cache, and when the cursor is over another tab it moves the dragged page there at
 * once, without waiting for a drop. Handlers of BeforeTabMoved and AfterTabMoved can read
 * DragIndex, DropIndex and TabMoving to learn what is moving, and mouse-up empties the cache.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace PDFMaker
{
    internal class DraggingTabControl : TabControl
    {
        /// <summary>
        /// Tab rectangles captured at left mouse-down in client coordinates. getTabPageFromPoint
        /// hit-tests only against these, so with an empty list no page is ever found.
        /// </summary>
        List<RectangleF> m_tabsRects = new List<RectangleF>();
        /// <summary>
        /// Positions computed on the last drag-over that carried a TabPage. They are kept so event
        /// handlers can read them through DragIndex and DropIndex.
        /// </summary>
        int              m_dragIndex = 0;
        int              m_dropIndex = 0;
        /// <summary>
        /// True only while moveTabPage clears and refills TabPages, so code that reacts to those
        /// collection or selection changes can tell they come from a reorder.
        /// </summary>
        bool             m_tabMoving = false;

        public event EventHandler BeforeTabMoved;
        public event EventHandler AfterTabMoved;

        public DraggingTabControl():base()
        {
            AllowDrop = true;
        }

        public int DragIndex
        {
            get
            {
                return m_dragIndex;
            }
        }

        public int DropIndex
        {
            get
            {
                return m_dropIndex;
            }
        }

        public bool TabMoving
        {
            get
            {
                return m_tabMoving;
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                int numberOfTabs = TabPages.Count;
                // Right-click selects the first tab whose rectangle contains the cursor; nothing
                // changes if that tab is already selected.
                for (int i = 0; i < numberOfTabs; i++)
                {
                    RectangleF tabRect = GetTabRect(i);
                    if (tabRect.Contains(e.Location))
                    {
                        if (SelectedIndex != i)
                        {
                            SelectedIndex = i;
                            break;
                        }
                    }
                }
            }
            // make sure left button is clicked.
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // The cache is rebuilt on every press so it matches the current tab layout before
                // the drag begins.
                m_tabsRects.Clear();
                int numberOfTabs = TabPages.Count;
                for (int i = 0; i < numberOfTabs; i++)
                {
                    // save tab rectangle.
                    RectangleF tabRect = GetTabRect(i);

                    // add the tab rect to saved rect.
                    m_tabsRects.Add(tabRect);
                }
                // getTab gets the page from point.

                TabPage page = getTabPageFromPoint(e.Location);
                // if tab is dragged above outside of tab control
                // make sure it's not null.
                if (null != page)
                {
                    // drag it.
                    this.DoDragDrop(page, DragDropEffects.All);
                }
            }

            // The base handler runs only after DoDragDrop returns, because DoDragDrop does not
            // return until the drag ends.
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            //tab is dropped. now drag rectangles is not needed.
            m_tabsRects.Clear();
            //call base.
            base.OnMouseUp(e);
        }

        protected override void OnDragOver(System.Windows.Forms.DragEventArgs drgevent)
        {

            // Drag coordinates arrive in screen space, while the cache holds client coordinates
            // from GetTabRect, so the point is converted first.
            Point p = this.PointToClient(new Point(drgevent.X, drgevent.Y));
            TabPage page = getTabPageFromPoint(p);
            if (null != page)
            {
                if (drgevent.Data.GetDataPresent(typeof(TabPage)))
                {
                    drgevent.Effect = DragDropEffects.Move;
                    TabPage dragTab = (TabPage)drgevent.Data.GetData(typeof(TabPage));

                    // Both indices come from a reference search of TabPages. Example: with tabs A
                    // B C D, dragging A (0) over C (2) gives 0 and 2, and moveTabPage yields B C A
                    // D. A now sits under the cursor, so the next drag-over finds equal indices
                    // and does nothing.
                    m_dragIndex = findIndex(dragTab);
                    m_dropIndex = findIndex(page);
                    if (m_dragIndex != m_dropIndex)
                    {
                        if (null != BeforeTabMoved)
                            BeforeTabMoved(this, new EventArgs());
                        moveTabPage(m_dragIndex, m_dropIndex);
                        // Reselects the dragged page, replacing the index that moveTabPage
                        // selected.
                        SelectedTab = dragTab;
                        if (null != AfterTabMoved)
                            AfterTabMoved(this, new EventArgs());
                    }
                }
                else
                {
                    // Data that is not a TabPage is refused over a tab; away from the tabs the
                    // effect is left as it was.
                    drgevent.Effect = DragDropEffects.None;
                }
            }
            base.OnDragOver(drgevent);
        }

        // a set of utility function to deal with Tabpages.
        // returns TabPage
        // get point in tabcontrol space as parameter.
        private TabPage getTabPageFromPoint(Point pt)
        {
            TabPage page = null;
            // The loop is bounded by both the live page count and the cache size, so a cache
            // shorter or longer than TabPages cannot be indexed out of range. The first rectangle
            // that contains the point wins.
            for (int i = TabPages.Count, j = 0; j < i && j < m_tabsRects.Count; j++)
            {
                if (m_tabsRects[j].Contains(pt))
                {
                    page = TabPages[j];
                    break;
                }
            }
            return page;
        }

        private int findIndex(TabPage tab)
        {
            // Compares references, not equality, and returns -1 when the page is not in this
            // control.
            int index = -1;
            for (int i = TabPages.Count, j = 0; j < i; j++)
            {
                if ((object)TabPages[j] == (object)tab)
                {
                    index = j;
                    break;
                }
            }
            return index;
        }

        /// <summary>
        /// Rebuilds the page order by copying every page except the source and then inserting the
        /// source at destIndex. Example with A B C D: source 2 and dest 0 give A B D, then C A B D.
        /// </summary>
        private void moveTabPage(int sourceIndex, int destIndex)
        {
            List<TabPage> destCol = new List<TabPage>();

            int numberOfTabs = TabPages.Count;
            for (int i = 0; i < numberOfTabs; i++)
            {
                if (i != sourceIndex)
                    destCol.Add(TabPages[i]);
            }
            destCol.Insert(destIndex, TabPages[sourceIndex]);
            m_tabMoving = true;
            TabPages.Clear();
            TabPages.AddRange(destCol.ToArray());
            // SelectedIndex is set to the source index here; OnDragOver then selects the dragged
            // tab itself.
            SelectedIndex = sourceIndex;
            m_tabMoving = false;
        }
    }
}
