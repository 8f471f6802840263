/*
 * Drives the move and resize handles for a line or arrow element, whose two endpoint handles sit
 * on opposite corners of its bounding rectangle. The body's TypePosition selects the corner pair,
 * and for arrows an Orientation flag is kept alongside it. During a drag, both flags are flipped
 * whenever a resize carries the dragged handle past the opposite edge, and the placement moves to
 * the mirrored corner. Drawn handles come from m_fixTypePosition, a snapshot of TypePosition
 * refreshed only at construction and on mouse up. Hit testing reads the live flag instead.
 */
using System;
using System.Drawing;
using PDFDocumentComponents;

namespace PDFMaker
{
  internal class LineBorder : MoveResizeActiveBorderBase
  {
    bool m_fixTypePosition = false;

    /// <summary>
    /// Only GraphicsLine and GraphicsArrow bodies are accepted; anything else throws
    /// ArgumentException.
    /// </summary>
    internal LineBorder(UIElement element)
      : base(element)
    {
      if (!(m_element.Body is GraphicsLine) && !(m_element.Body is GraphicsArrow))
        throw new ArgumentException("not valid type");
      // Snapshot that decides which pair of corner handles is drawn.
      this.m_fixTypePosition = this.TypePosition;
    }

    /// <summary>
    /// True puts the handles at LeftTop and RightBottom, false at RightTop and LeftBottom, as
    /// getCornerParts and getPlacementAtPoint show. The value is read from and written to whichever
    /// of the two body types is present.
    /// </summary>
    public bool TypePosition
    {
      get
      {
        if (this.m_element.Body is GraphicsLine)
        {
          return (this.m_element.Body as GraphicsLine).TypePosition;
        }
        else if (this.m_element.Body is GraphicsArrow) 
        {
          return (this.m_element.Body as GraphicsArrow).TypePosition;
        }
        else
          return false;
      }
      set
      {
        if (this.m_element.Body is GraphicsLine)
        {
          (this.m_element.Body as GraphicsLine).TypePosition = value;
        }
        if (this.m_element.Body is GraphicsArrow)
        {
          (this.m_element.Body as GraphicsArrow).TypePosition = value;
        }
      }
    }

    /// <summary>
    /// Only arrows carry Orientation; for a line the getter returns false and the setter does
    /// nothing, so the Orientation flips below affect arrows only.
    /// </summary>
    public bool Orientation
    {
      get 
      {
        if (this.m_element.Body is GraphicsArrow)
        {
          return (this.m_element.Body as GraphicsArrow).Orientation;
        }
        else
          return false;
      }
      set
      {
        if (this.m_element.Body is GraphicsArrow)
        {
          (this.m_element.Body as GraphicsArrow).Orientation = value;
        }
      }
    }

    /// <summary>
    /// Flip checks run on both sides of the resize. The first pass handles a zero-width or
    /// zero-height body before the new rectangle is computed. The second compares the computed
    /// rectangle with the current one. Only then is the element moved, resized and redrawn.
    /// </summary>
    internal override void DoActionOnMouseMove(PointF offset, bool isShiftPressed, Graphics graphics)
    {
      recalculateTypePositionAndOrientationBeforeComputeNewRect(offset);

      RectangleF newRect = this.computeNewParameters(this.m_elementRect, offset, isShiftPressed);

      recalculateTypePositionAndOrientationAfterComputeNewRect(newRect);

      this.m_element.Location = newRect.Location;
      this.m_element.Body.Size = newRect.Size;


      this.drawElement(this.m_element, graphics);
    }

    internal override void DoActionOnMouseUp(bool isDragAndDrop, ref ChainPosition chainPosition)
    {
      // The snapshot is updated only when the drag ends, so the drawn handles stay on their
      // corners while TypePosition flips mid-drag.
      this.m_fixTypePosition = this.TypePosition;
      base.DoActionOnMouseUp(isDragAndDrop, ref chainPosition);
    }

    void recalculateTypePositionAndOrientationBeforeComputeNewRect(System.Drawing.PointF offset)
    {
      // These checks act only while m_elementRect still equals the element's current bordering
      // rectangle.
      if (this.m_elementRect != this.m_element.BorderingRect())
        return;

      // With a zero width, dragging a left handle right or a right handle left crosses to the
      // other side. TypePosition and Orientation both flip, and the placement and cursor move to
      // the mirrored handle. Example: placement LeftTop, width 0 and offset.X 5 give RightTop with
      // both flags inverted. The next check then sees RightTop with a positive offset and leaves
      // it alone.
      if (m_element.Body.Size.Width == 0)
      { 
        if ((this.m_placement == Placement.LeftTop) && (offset.X > 0))
        {
          this.TypePosition = !TypePosition;
          this.Orientation = !Orientation;
          this.m_placement = Placement.RightTop;
          this.CursorState.SetCorrectCursorState(this.m_placement); 
        }
        if ((this.m_placement == Placement.RightTop) && (offset.X < 0))
        {
          this.TypePosition = !TypePosition;
          this.Orientation = !Orientation;
          this.m_placement = Placement.LeftTop;
          this.CursorState.SetCorrectCursorState(this.m_placement); 
        }
        if ((this.m_placement == Placement.LeftBottom) && (offset.X > 0))
        {
          this.TypePosition = !TypePosition;
          this.Orientation = !Orientation;
          this.m_placement = Placement.RightBottom;
          this.CursorState.SetCorrectCursorState(this.m_placement); 
        }
        if ((this.m_placement == Placement.RightBottom) && (offset.X < 0))
        {
          this.TypePosition = !TypePosition;
          this.Orientation = !Orientation;
          this.m_placement = Placement.LeftBottom;
          this.CursorState.SetCorrectCursorState(this.m_placement); 
        }
      }

      // For a zero height only TypePosition flips on a vertical crossing. If width and height are
      // both zero, this block runs after the one above and uses the placement that block left.
      if (m_element.Body.Size.Height == 0)
      {     
        if ((this.m_placement == Placement.RightBottom) && (offset.Y < 0))
        {
          this.TypePosition = !TypePosition;
          this.m_placement = Placement.RightTop;
          this.CursorState.SetCorrectCursorState(this.m_placement); 
        }
        if ((this.m_placement == Placement.RightTop) && (offset.Y > 0))
        {
          this.TypePosition = !TypePosition;
          this.m_placement = Placement.RightBottom;
          this.CursorState.SetCorrectCursorState(this.m_placement); 
        }
        if ((this.m_placement == Placement.LeftBottom) && (offset.Y < 0))
        {
          this.TypePosition = !TypePosition;
          this.m_placement = Placement.LeftTop;
          this.CursorState.SetCorrectCursorState(this.m_placement); 
        }
        if ((this.m_placement == Placement.LeftTop) && (offset.Y > 0))
        {
          this.TypePosition = !TypePosition;
          this.m_placement = Placement.LeftBottom;
          this.CursorState.SetCorrectCursorState(this.m_placement); 
        }
      }
      
      // m_varPlacement is the working placement read and updated by the after-compute checks.
      // Unlike m_placement, changing it there does not touch the cursor.
      m_varPlacement = m_placement;
    }
    
    Placement m_varPlacement;
    
    void recalculateTypePositionAndOrientationAfterComputeNewRect(System.Drawing.RectangleF newRect)
    {
      RectangleF oldRect =  this.m_element.BorderingRect();

      // Each check looks for a new rectangle that starts exactly at the old one's far edge and is
      // non-empty in that direction, meaning the dragged handle has crossed over. Example with
      // TypePosition true while dragging LeftTop: old X 10..50 and new X 50..70 with equal bottoms
      // give oldRect.Right == newRect.Left and a non-zero width. Both flags flip, and
      // m_varPlacement becomes RightTop.
      if (this.TypePosition == true)
      { 
        if ((oldRect.Right == newRect.Left) && (oldRect.Bottom == newRect.Bottom))
        {
          if ((newRect.Right != newRect.Left) && (m_varPlacement == Placement.LeftTop))
          {
            this.TypePosition = !TypePosition;
            this.Orientation = !Orientation;
            this.m_varPlacement = Placement.RightTop;
          }
        }

        // A vertical crossing flips only TypePosition, as in the zero-height case.
        if ((oldRect.Bottom == newRect.Top) && (oldRect.Right == newRect.Right))
        {
          if ((newRect.Top != newRect.Bottom) && (m_varPlacement == Placement.LeftTop))
          {
            this.TypePosition = !TypePosition;
            this.m_varPlacement = Placement.LeftBottom;
          }
        }


        if ((newRect.Right == oldRect.Left) && (newRect.Top == oldRect.Top))
        {
          if ((newRect.Right != newRect.Left) && (m_varPlacement == Placement.RightBottom))
          {
            this.TypePosition = !TypePosition;
            this.Orientation = !Orientation;
            this.m_varPlacement = Placement.LeftBottom;
          }
        }

        if ((newRect.Bottom == oldRect.Top) && (newRect.Left == oldRect.Left))
        {
          if ((newRect.Top != newRect.Bottom) && (m_varPlacement == Placement.RightBottom))
          {
            this.TypePosition = !TypePosition;
            this.m_varPlacement = Placement.RightTop;
          }
        }
      }
      else
      {
        // The same crossing checks, mirrored for the RightTop/LeftBottom corner pair.
        if ((newRect.Right == oldRect.Left) && (newRect.Bottom == oldRect.Bottom))
        {
          if ((newRect.Right != newRect.Left) && (m_varPlacement == Placement.RightTop))
          {
            this.TypePosition = !TypePosition;
            this.Orientation = !Orientation;
            this.m_varPlacement = Placement.LeftTop;
          }
        }

      
        if ((newRect.Top == oldRect.Bottom) && (newRect.Left == oldRect.Left))
        {
          if ((newRect.Top != newRect.Bottom) && (m_varPlacement == Placement.RightTop))
          {
            this.TypePosition = !TypePosition;
            this.m_varPlacement = Placement.RightBottom;
          }
        }


        if ((oldRect.Right == newRect.Left) && (newRect.Top == oldRect.Top))
        {
          if ((newRect.Right != newRect.Left) && (m_varPlacement == Placement.LeftBottom))
          {
            this.TypePosition = !TypePosition;
            this.Orientation = !Orientation;
            this.m_varPlacement = Placement.RightBottom;
          }
        }

        if ((oldRect.Top == newRect.Bottom) && (oldRect.Right == newRect.Right))
        {
          if ((newRect.Top != newRect.Bottom) && (m_varPlacement == Placement.LeftBottom))
          {
            this.TypePosition = !TypePosition;
            this.m_varPlacement = Placement.LeftTop;
          }
        }
      
      }
    }



    #region Methods for draw bordered element

    /// <summary>
    /// Lines get no bordering frame and no center handles; this method and drawCenterParts draw
    /// nothing.
    /// </summary>
    protected override void drawBorderingPart(System.Drawing.Graphics graphics)
    {
    }

    protected override void drawCornerParts(System.Drawing.Graphics graphics)
    {
      System.Collections.Generic.List<RectangleF> parts = getCornerParts();

      // Handles are filled with BrushColor at alpha 200 and outlined with PenColor; both GDI
      // objects are disposed after the loop.
      System.Drawing.Brush brush = new System.Drawing.SolidBrush(Color.FromArgb(200, BrushColor));
      System.Drawing.Pen pen = new Pen(this.PenColor);

      foreach (RectangleF rect in parts)
      {
        RectangleF modifiedRect = rect;

        // Only the point m_width/2 inside the part is scaled by LogZoom; the handle keeps its
        // unzoomed size, less 1 px per side. Example: an 8×8 part at (10,10) with m_width 8 and
        // LogZoom 2 shrinks to (14,14) with size 0 and scales to (28,28). It then grows back to
        // (24,24) at size 8 and ends at (25,25) with size 6.
        modifiedRect.Inflate(-m_width / 2f, -m_width / 2f);

        modifiedRect.X *= LogZoom;
        modifiedRect.Y *= LogZoom;

        modifiedRect.Inflate(m_width / 2f, m_width / 2f);

        modifiedRect.Inflate(-1, -1);

        graphics.FillEllipse(brush, modifiedRect);
        graphics.DrawEllipse(pen, modifiedRect); 
      }

      pen.Dispose();
      brush.Dispose();
    }

    protected override void drawCenterParts(System.Drawing.Graphics graphics)
    {
    }
    #endregion
    #region CalculateParts

    override protected void Initialize()
    {
      m_brushColor = System.Drawing.Color.LightGreen;
    }


    protected override System.Collections.Generic.List<RectangleF> getCornerParts()
    {
      System.Collections.Generic.List<RectangleF> parts = new System.Collections.Generic.List<RectangleF>();

      // Uses the snapshot rather than the live TypePosition, so during a drag the drawn handles
      // keep the pair chosen when the drag began.
      if (this.m_fixTypePosition)
      { 
        parts.Add(this.LeftTopRectanglePart);
        parts.Add(this.RightBottomRectanglePart);
      }
      else
      { 
        parts.Add(this.RightTopRectanglePart);
        parts.Add(this.LeftBottomRectanglePart);
      }

      return parts;
    }

    #endregion

    #region if mouse is moving in bordered element example for move cursor

    /// <summary>
    /// Only the two handles on the current diagonal are tested, using the live TypePosition. The
    /// center area counts as Center only when the point, taken relative to the element's location,
    /// lies inside the body itself. A point in the empty part of the bounding box returns NotIn.
    /// </summary>
    protected override Placement getPlacementAtPoint(System.Drawing.Point mouseLocation)
    {
      if (this.TypePosition == true)
      { 
        if (this.LeftTopRectanglePart.Contains(mouseLocation))
          return Placement.LeftTop;

        if (this.RightBottomRectanglePart.Contains(mouseLocation))
          return Placement.RightBottom;
      }
      else
      { 
        if (this.RightTopRectanglePart.Contains(mouseLocation))
          return Placement.RightTop;

        if (this.LeftBottomRectanglePart.Contains(mouseLocation))
          return Placement.LeftBottom;
      }



      if (this.CenterRectanglePart.Contains(mouseLocation))
      {
        PointF offset = new PointF(mouseLocation.X, mouseLocation.Y) - new SizeF(this.m_element.Location);
        if (this.m_element.Body.Contains(offset))
          return Placement.Center;
        else
          return Placement.NotIn;
      }

      return Placement.NotIn;
    }

    #endregion
  }
}
