using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Tab control whose tabs are reordered by dragging one tab over another. A tab whose Tag
    /// equals TabType.DatabaseType.ToString() is never picked up for dragging.
    /// </summary>
    public class DraggingTabControl : TabControl
    {
        #region Fields (6)

        private EventHandler _beforeTabMoved;
        private EventHandler _afterTabMoved;
        private int _dragIndex;
        private int _dropIndex;
        private bool _tabMoving;

        /// <summary>
        /// Tab bounds captured on left mouse down and cleared on mouse up. GetTabPage hit-tests
        /// only against these, so outside a press it finds no tab.
        /// </summary>
        private List<RectangleF> _tabRects = new List<RectangleF>();
        #endregion Fields 

        #region Constructors (1)

        public DraggingTabControl()
            : base()
        {
            this.AllowDrop = true;
        }

        #endregion Constructors 

        #region Events and Delegates (2)

        public event EventHandler BeforeTabMoved
        {
            add { _beforeTabMoved = (EventHandler)Delegate.Combine(_beforeTabMoved, value); }
            remove { _beforeTabMoved = (EventHandler)Delegate.Remove(_beforeTabMoved, value); }
        }

        public event EventHandler AfterTabMoved
        {
            add { _afterTabMoved = (EventHandler)Delegate.Combine(_afterTabMoved, value); }
            remove { _afterTabMoved = (EventHandler)Delegate.Remove(_afterTabMoved, value); }
        }

        #endregion Events and Delegates 

        #region Properties (3)

        public int DragIndex
        {
            get { return _dragIndex; }
        }

        public int DropIndex
        {
            get { return _dropIndex; }
        }

		// indicates to paint a dragged tab image while re-ordering
        public bool TabMoving
        {
            get { return _tabMoving; }
        }
        #endregion Properties 

        #region Methods (6)

        // Protected Methods (3) 

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // A right click selects the tab under the pointer before the base handling runs.
            if (e.Button == MouseButtons.Right)
            {
                int tabCount = this.TabPages.Count;
                for (int i = 0; i < tabCount; i++)
                {
                    RectangleF tabRect = GetTabRect(i);
                    if (tabRect.Contains(e.Location) && this.SelectedIndex != i)
                    {
                        this.SelectedIndex = i;
                        break;
                    }
                }
            }

            if (e.Button == MouseButtons.Left)
            {
                // Get the index of the tab we want to drag.
                _tabRects.Clear();
                int tabCount = this.TabPages.Count;
                for (int i = 0; i < tabCount; i++)
                {
                    RectangleF tabRect = GetTabRect(i);
                    // Bounds are captured before DoDragDrop, which blocks until the drag ends.
                    // OnDragOver hit-tests against this snapshot.
                    _tabRects.Add(tabRect);
                }

                TabPage tab = GetTabPage(e.Location);
                if (tab != null && (tab.Tag == null || !tab.Tag.Equals(TabType.DatabaseType.ToString())))
                {
                    // Because DoDragDrop blocks, base.OnMouseDown runs only after the drag has
                    // finished.
                    DoDragDrop(tab, DragDropEffects.All);
                }
            }

            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            _tabRects.Clear();
            base.OnMouseUp(e);
        }

        protected override void OnDragOver(DragEventArgs drgevent)
        {
            // Drag coordinates arrive in screen space and the cached tab bounds are client space.
            Point pt = PointToClient(new Point(drgevent.X, drgevent.Y));
            TabPage tabOver = GetTabPage(pt);

            if (tabOver != null)
            {
                // The drag data is kept under the dragged tab's own type: a page tab is a MyTabPage.
                Type tabType = drgevent.Data.GetDataPresent(typeof(MyTabPage)) ? typeof(MyTabPage) : typeof(TabPage);
                if (drgevent.Data.GetDataPresent(tabType))
                {
                    drgevent.Effect = DragDropEffects.Move;
                    TabPage tabPageDragging = (TabPage)drgevent.Data.GetData(tabType);

                    _dragIndex = GetTabIndex(tabPageDragging);
                    _dropIndex = GetTabIndex(tabOver);

                    // Tabs move live during drag-over, not on drop. After a move both indices
                    // point at the same tab, so further DragOver events over it do nothing.
                    if (_dragIndex != _dropIndex && _dropIndex >= 0)
                    {
                        if (_beforeTabMoved != null)
                            _beforeTabMoved(this, new EventArgs());

                        MoveTab(_dragIndex, _dropIndex);

                        // make sure the tab being dragged stays focused
                        this.SelectedTab = tabPageDragging;

                        if (_afterTabMoved != null)
                            _afterTabMoved(this, new EventArgs());
                    }
                }
                else
                {
                    drgevent.Effect = DragDropEffects.None;
                }
            }

            base.OnDragOver(drgevent);
        }

        // Private Methods (3) 

        private TabPage GetTabPage(Point pt)
        {
            TabPage target = null;
            int tabCount = this.TabPages.Count;
            // Bounded by both counts, because the cached bounds may be fewer than the current
            // pages.
            for (int i = 0; i < tabCount && i < _tabRects.Count; i++)
            {
                if (_tabRects[i].Contains(pt))
                {
                    target = this.TabPages[i];
                    break;
                }
            }
            return target;
        }

        // Gets the index of a TabPage (used to overcome the bug of TabPage.TabIndex which always returns 0)
        private int GetTabIndex(TabPage tab)
        {
            // Returns -1 when the tab is not in this control.
            int target = -1;
            int tabCount = this.TabPages.Count;
            for (int i = 0; i < tabCount; i++)
            {
                if (this.TabPages[i] == tab)
                {
                    target = i;

                    // The database tab won't move
                    if (tab.Tag != null && tab.Tag.Equals(TabType.DatabaseType.ToString()))
                    {
                        // A database tab reports its position minus one. At position 0 this gives
                        // -1, the same value as not found.
                        target = target - 1;
                    }
                    break;
                }
            }
            return target;
        }

        /// <summary>
        /// Moves the TabPage within the tabs collection from sourceIndex to destIndex.
        /// This method is not using TabControl.TabPages.Insert() because it will destroy the tab,
        /// re-create another and insert it. That means we lose the reference and event handlers
        /// of the original tab.
        /// </summary>
        /// <param name="sourceIndex">Index of the tab to move</param>
        /// <param name="destIndex">Index position where to move the tab</param>
        private void MoveTab(int sourceIndex, int destIndex)
        {
            // create an new ordered collection of tabs to add to the tab control later
            List<TabPage> ordered = new List<TabPage>();

            int tabCount = this.TabPages.Count;
            for (int i = 0; i < tabCount; i++)
            {
                if (i != sourceIndex)
                {
                    ordered.Add(this.TabPages[i]);
                }
            }

            // destIndex indexes the list after the source has been removed. For example, moving 0
            // to 2 in [A,B,C] gives [B,C,A].
            ordered.Insert(destIndex, this.TabPages[sourceIndex]);

            // indicates the tabcontrol is re-ordering and we don't what to paint
            // tab highlights while this process is going
            _tabMoving = true;

            // Clear and AddRange run between SuspendLayout and ResumeLayout, so layout is done
            // once in PerformLayout.
            this.SuspendLayout();
            // A page that holds the keyboard focus is not taken off under Mono (the focus moves on
            // to a page already gone): the tab control takes the focus first.
            if (this.ContainsFocus)
            {
                this.Focus();
            }
            this.TabPages.Clear();
            this.TabPages.AddRange(ordered.ToArray());
            // This selects by the old index. OnDragOver then reselects the dragged tab by
            // reference.
            this.SelectedIndex = sourceIndex;
            this.ResumeLayout(false);
            this.PerformLayout();

            _tabMoving = false;
        }

        #endregion Methods 
    }
}
