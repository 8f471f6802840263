/*
 * Straightens a line or arrow shape into an exactly horizontal or vertical segment of the same
 * length. Execute measures the shape's current bounding size, takes its diagonal as the segment
 * length, and rewrites the size so one side equals that length and the other equals 1. A
 * BorderingRectChangedCommand created before the resize is executed afterwards.
 */
using System;

namespace PDFDocumentComponents
{
    public class MakeLineOrtogonalCommand : Command
    {
        protected LineOrtogonalType m_type;
        protected UIElement m_shape = null;

        public MakeLineOrtogonalCommand(LineOrtogonalType type)
        {
            // The orientation is fixed when the command is constructed.
            m_type = type;
        }

        public UIElement Shape
        {
            set
            {
                // Null is accepted so the shape can be cleared; any non-null element whose Body is
                // neither LineBase nor ArrowBase throws.
                if (value != null && !(value.Body is LineBase) && !(value.Body is ArrowBase))
                    throw new ArgumentException("not valid type");
                m_shape = value;
            }
        }

        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
                return;

            BorderingRectChangedCommand command = new BorderingRectChangedCommand(m_shape);
            command.DocumentPresenter = m_docPresenter;

            System.Drawing.SizeF size = m_shape.Body.Size;
            // The diagonal of the bounding box keeps the line's length: a 3 × 4 box gives sqrt(9 +
            // 16) = 5.
            float sumSize = (float)Math.Sqrt(size.Width * size.Width + size.Height * size.Height);

            // Continuing the example, Horizontal yields 5 × 1 and Vertical yields 1 × 5; any other
            // enum value leaves the size as it was but still runs the border command.
            switch (m_type)
            {
                case LineOrtogonalType.Horizontal:
                    m_shape.Body.Size = new System.Drawing.SizeF(sumSize, 1);
                    break;
                case LineOrtogonalType.Vertical:
                    m_shape.Body.Size = new System.Drawing.SizeF(1, sumSize);
                    break;
            }
            command.Execute();
        }

        protected override void checkEnableState()
        {
            Enabled = !(m_shape == null);
        }
    }
}
