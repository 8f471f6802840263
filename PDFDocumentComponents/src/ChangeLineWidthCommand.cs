using System;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Sets the line width of a shape, picked in the line width dialog or preset by the
    /// multi-selection command. A wider line covers more of the page, so the old and new areas
    /// are kept for repainting.
    /// </summary>
    public class ChangeLineWidthCommand : ElementCommandWithSizeChanging
    {
        #region Fields

        private float m_oldWidth;
        private float m_newWidth;

        /// <summary>
        /// Set when the width is given, so Execute shows no dialog.
        /// </summary>
        private bool m_isAutomatically;

        #endregion

        #region Constructors

        public ChangeLineWidthCommand()
        {
        }

        public ChangeLineWidthCommand Clone()
        {
            ChangeLineWidthCommand command = new ChangeLineWidthCommand();
            command.AllowUpdating = this.AllowUpdating;
            command.m_docPresenter = this.m_docPresenter;
            command.m_element = this.m_element;
            command.m_oldWidth = this.m_oldWidth;
            command.m_newWidth = this.m_newWidth;
            command.m_oldUnScaledInvalidRect = this.m_oldUnScaledInvalidRect;
            command.m_newUnScaledInvalidRect = this.m_newUnScaledInvalidRect;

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
                m_oldWidth = shape.LineWidth;
                if (m_isAutomatically)
                {
                    m_isAutomatically = false;
                }
                else if (!ChangeLineWidth(m_oldWidth, ref m_newWidth))
                {
                    return;
                }

                Executed = m_oldWidth != m_newWidth;
                if (!Executed)
                {
                    return;
                }
                m_oldUnScaledInvalidRect = m_element.GetUnScaledInvalidRectForElement();
                shape.LineWidth = m_newWidth;
                m_newUnScaledInvalidRect = m_element.GetUnScaledInvalidRectForElement();
                addCloneToHistory();
            }
            else
            {
                shape.LineWidth = m_newWidth;
            }

            updateParentPage();
        }

        public override void UnExecute()
        {
            shape.LineWidth = m_oldWidth;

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

        /// <summary>
        /// As for the line width combo box: only a shape with an outline has a line width to
        /// change.
        /// </summary>
        public static bool CheckEnabledState(UIElement element)
        {
            if (element == null)
            {
                return false;
            }
            return (element.Body as Shape).IsStroke;
        }

        public static Command CreateCommand(DocumentPresenter docPresenter, UIElement element, float width)
        {
            ChangeLineWidthCommand command = new ChangeLineWidthCommand();
            command.DocumentPresenter = docPresenter;
            command.Shape = element;
            command.m_newWidth = width;
            command.m_isAutomatically = true;

            return command;
        }

        /// <summary>
        /// The line width dialog, opened on the old width. False when it is cancelled; newWidth
        /// is then left as it is.
        /// </summary>
        public static bool ChangeLineWidth(float oldWidth, ref float newWidth)
        {
            using (LineWidthDialog lineWidthDialog = new LineWidthDialog())
            {
                lineWidthDialog.LineWidthValue = oldWidth;
                if (lineWidthDialog.ShowDialog() == DialogResult.OK)
                {
                    newWidth = lineWidthDialog.LineWidthValue;
                    return true;
                }
            }
            return false;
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
