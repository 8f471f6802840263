using System;
using System.Drawing;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Sets the stroke colour of a shape, picked in the colour dialog or preset by the
    /// multi-selection command. Undo restores the old colour.
    /// </summary>
    public class ChangeStrokeColorCommand : ElementCommandWithoutSizeChanging
    {
        #region Fields

        private Color m_oldColor;
        private Color m_newColor;

        /// <summary>
        /// Set when the colour is given, so Execute shows no dialog.
        /// </summary>
        private bool m_isAutomatically;

        #endregion

        #region Constructors

        public ChangeStrokeColorCommand()
        {
        }

        public ChangeStrokeColorCommand Clone()
        {
            ChangeStrokeColorCommand command = new ChangeStrokeColorCommand();
            command.AllowUpdating = this.AllowUpdating;
            command.m_docPresenter = this.m_docPresenter;
            command.m_element = this.m_element;
            command.m_oldColor = this.m_oldColor;
            command.m_newColor = this.m_newColor;

            return command;
        }

        #endregion

        #region Properties

        public UIElement Shape
        {
            set
            {
                if (value != null && !(value.Body is Shape))
                {
                    throw new ArgumentException("not valid type");
                }
                m_element = value;
            }
        }

        protected Shape shape
        {
            get
            {
                return m_element.Body as Shape;
            }
        }

        #endregion

        #region Methods

        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
            {
                return;
            }

            if (addToHistory)
            {
                m_oldColor = shape.StrokeColor;
                if (m_isAutomatically)
                {
                    m_isAutomatically = false;
                }
                else if (!ChangeFillColorCommand.ChangeColor(m_oldColor, ref m_newColor))
                {
                    return;
                }

                // The same colour again changes nothing and is not recorded.
                Executed = m_oldColor.ToArgb() != m_newColor.ToArgb();
                if (!Executed)
                {
                    return;
                }
                shape.StrokeColor = m_newColor;
                addCloneToHistory();
            }
            else
            {
                shape.StrokeColor = m_newColor;
            }

            updateParentPage();
        }

        public override void UnExecute()
        {
            shape.StrokeColor = m_oldColor;

            updateParentPage();
        }

        public override bool Reversible()
        {
            return true;
        }

        protected override void checkEnableState()
        {
            Enabled = CheckEnabledState(m_element);
        }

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
            command.m_newColor = color;
            command.m_isAutomatically = true;

            return command;
        }

        private void addCloneToHistory()
        {
            CommandsHistory history = m_docPresenter.CommandsHistory;
            if (history != null)
            {
                history.AddCommand(this.Clone());
            }
        }

        #endregion
    }
}
