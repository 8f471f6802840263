/*
 * Sets the stroke colour of a shape. ChangeShapeColorCommandBase handles the dialog, the recording
 * of the step and undo. This class maps ShapeColor onto StrokeColor and supplies the createCommand
 * that Clone uses, plus the static enable check and factory.
 */
using System.Drawing;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Sets the stroke colour of a shape, picked in the colour dialog or preset by the
    /// multi-selection command. Undo restores the old colour.
    /// </summary>
    public class ChangeStrokeColorCommand : ChangeShapeColorCommandBase
    {
        #region Constructors

        public ChangeStrokeColorCommand()
        {
        }

        /// <summary>
        /// Clone in the base calls this method, so the copy kept in history is again a stroke
        /// colour command.
        /// </summary>
        protected override ChangeShapeColorCommandBase createCommand()
        {
            return new ChangeStrokeColorCommand();
        }

        #endregion

        #region Properties

        protected override Color ShapeColor
        {
            get
            {
                return shape.StrokeColor;
            }
            set
            {
                shape.StrokeColor = value;
            }
        }

        #endregion

        #region Methods

        protected override void checkEnableState()
        {
            Enabled = CheckEnabledState(m_element);
        }

        /// <summary>
        /// Any non-null element enables the command; the type of its body is not checked here.
        /// </summary>
        public static bool CheckEnabledState(UIElement element)
        {
            if (element == null)
            {
                return false;
            }
            return true;
        }

        public static Command CreateCommand(DocumentPresenter docPresenter, UIElement element, Color color)
        {
            ChangeStrokeColorCommand command = new ChangeStrokeColorCommand();
            command.DocumentPresenter = docPresenter;
            command.Shape = element;
            // A preset colour together with m_isAutomatically makes the base Execute skip the
            // dialog; the base clears the flag on that first run, so the preset is used only once.
            command.m_newColor = color;
            command.m_isAutomatically = true;

            return command;
        }

        #endregion
    }
}
