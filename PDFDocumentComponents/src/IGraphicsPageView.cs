/*
 * Lists what a page presenter may ask of its page view: the Windows Forms control members it needs
 * (focus, repaint, cursor, drag and drop, client area), calls that invalidate or redraw the
 * offscreen buffer over a region, control of an in-place text box, and building context menus for
 * the page, one element or several.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
    /// <summary>
    /// View of one page, driven by its PagePresenter. Coordinates named UnScaled are page pixels;
    /// Scaled ones are screen pixels at the document zoom.
    /// </summary>
    public interface IGraphicsPageView
    {
        event EventHandler OffscreenBitmapChanged;

        Image ThumbnailImage { get; }
        Point PageScrollPosition { get; }
        Graphics OffscreenGraphics { get; }
        /// <summary>
        /// Set-only, so the presenter can write the press point here but cannot read it back
        /// through this interface.
        /// </summary>
        PointF LeftButtonMouseDownLocation { set; }
        Rectangle ClientRectangle { get; }
        bool ContainsFocus { get; }
        Cursor Cursor { get; }
        ContextMenuStrip ContextMenuStrip { set; }

        bool Focus();
        void Update();
        void Refresh();
        DragDropEffects DoDragDrop(object data, DragDropEffects allowedEffects);

        Size GetVisibleClientSize();
        Point GetMouseLocation();
        Cursor GetCursor();
        void SetCursor(Cursor cursor);

        /// <summary>
        /// Pass page pixels here; ScaledInvalidate takes a rectangle already at the document zoom,
        /// so choose the call that matches the rectangle's units.
        /// </summary>
        void UnScaledInvalidate(RectangleF invalidRect);
        void ScaledInvalidate(RectangleF invalidRect);
        void UpdateUnScaledOffscreen(RectangleF invalidRect);
        void UpdateOffscreenUnScaledInvalidate(RectangleF invalidRect);
        void DrawOffscreenUnScaledInvalidate(RectangleF invalidRect);
        void DrawNewElement(UIElement newElement, bool isPolygon, bool isFreehandLine);

        void CreateTextBox(UIElement element);
        void DeleteTextBoxIfNeeded();
        void SetLocationAndSizeTextBox();
        void AfterMouseDownOnTextBlock();
        void AfterMouseUpOnTextBlock();
        bool MouseLeaveClientRectangle(Point mouseLocation);

        void CreatePageContextMenu();
        void CreateUIElementContextMenu(UIElement element);
        /// <summary>
        /// Builds a single menu for a group of elements rather than one per element.
        /// </summary>
        void CreateUIElementsContextMenu(List<UIElement> elements);
        void RaiseOnMouseClick(MouseEventArgs e);
    }
}
