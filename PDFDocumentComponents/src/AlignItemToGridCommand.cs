/*
 * Moves one element so its bounding rectangle snaps to the document grid without resizing. The
 * left edge rounds down to the previous grid line, and the bottom edge rounds up to the next one
 * or stays if already on a line. The move is wrapped in a BorderingRectChangedCommand that is
 * built before Location changes and executed after.
 */
using System.Drawing;
using System.Windows.Forms;
namespace PDFDocumentComponents
{
    public class AlignItemToGridCommand : ElementCommandWithoutSizeChanging
    {

        public AlignItemToGridCommand()
        {
        }

        public UIElement Element
        {
            set
            {
                this.m_element = value;
            }
        }
        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
            {
                return;
            }
            // Executed is marked only when the call asks for history.
            if (addToHistory)
            {
                Executed = true;
            }
            BorderingRectChangedCommand borderingRectChangedCommand = new BorderingRectChangedCommand(this.m_element);
            borderingRectChangedCommand.DocumentPresenter = this.m_docPresenter;
            RectangleF rectangleF = this.m_element.BorderingRect();
            float val = rectangleF.Left;
            // With a step of 10, Left 37 leaves remainder 7 and snaps to 30; a Left already on a
            // line, such as 40, is untouched.
            float num = rectangleF.Left % this.m_docPresenter.Document.GridStepHorizontal;
            if (0f != num)
            {
                val -= num;
            }
            float val2 = rectangleF.Bottom;
            // With a step of 10, Bottom 52 leaves remainder 2 and gets 10 - 2 = 8 added, giving
            // 60.
            float num2 = rectangleF.Bottom % this.m_docPresenter.Document.GridStepVertical;
            if (0f != num2)
            {
                val2 += this.m_docPresenter.Document.GridStepVertical - num2;
            }
            // Location.Y is chosen so that it plus Height equals the snapped bottom; with Height
            // 15 and bottom 60, Y is 45.
            PointF location = new PointF(val, val2 - rectangleF.Height);
            this.m_element.Location = location;
            borderingRectChangedCommand.Execute();
        }

        protected override void checkEnableState()
        {
            this.Enabled = CheckEnabledState(m_element);
        }

        /// <summary>
        /// Only a null element disables the command.
        /// </summary>
        public static bool CheckEnabledState(UIElement element)
        {
            if (element == null)
            {
                return false;
            }
            return true;
        }

        public static Command CreateCommand(DocumentPresenter docPresenter, UIElement element)
        {
            AlignItemToGridCommand alignItemToGridCommand = new AlignItemToGridCommand();
            alignItemToGridCommand.DocumentPresenter = docPresenter;
            alignItemToGridCommand.Element = element;
            return alignItemToGridCommand;
        }
    }
}
