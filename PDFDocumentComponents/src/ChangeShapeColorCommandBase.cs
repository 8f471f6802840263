using System;
using System.Drawing;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Base of the commands that set one colour of a shape (fill, stroke or font colour), picked
    /// in the colour dialog or preset by the multi-selection command. Undo restores the old
    /// colour. The statics CheckEnabledState and CreateCommand, which MacroCommand calls by name,
    /// stay on each command.
    /// </summary>
    public abstract class ChangeShapeColorCommandBase : ElementCommandWithoutSizeChanging
    {
        #region Fields

        private Color m_oldColor;
        protected Color m_newColor;

        /// <summary>
        /// Set when the colour is given, so Execute shows no dialog.
        /// </summary>
        protected bool m_isAutomatically;

        #endregion

        #region Constructors

        protected ChangeShapeColorCommandBase()
        {
        }

        public ChangeShapeColorCommandBase Clone()
        {
            ChangeShapeColorCommandBase command = createCommand();
            command.AllowUpdating = this.AllowUpdating;
            command.m_docPresenter = this.m_docPresenter;
            command.m_element = this.m_element;
            command.m_oldColor = this.m_oldColor;
            command.m_newColor = this.m_newColor;

            return command;
        }

        /// <summary>
        /// A new command of the same kind, which Clone fills in.
        /// </summary>
        protected abstract ChangeShapeColorCommandBase createCommand();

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

        /// <summary>
        /// The colour of the shape that the command sets.
        /// </summary>
        protected abstract Color ShapeColor
        {
            get;
            set;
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
                m_oldColor = ShapeColor;
                if (m_isAutomatically)
                {
                    m_isAutomatically = false;
                }
                else if (!ChangeColor(m_oldColor, ref m_newColor))
                {
                    return;
                }

                // The same colour again changes nothing and is not recorded.
                Executed = m_oldColor.ToArgb() != m_newColor.ToArgb();
                if (!Executed)
                {
                    return;
                }
                ShapeColor = m_newColor;
                addCloneToHistory();
            }
            else
            {
                ShapeColor = m_newColor;
            }

            updateParentPage();
        }

        public override void UnExecute()
        {
            ShapeColor = m_oldColor;

            updateParentPage();
        }

        public override bool Reversible()
        {
            return true;
        }

        /// <summary>
        /// The colour dialog of the colour commands, opened on the old colour. False when it is
        /// cancelled; newColor is then left as it is.
        /// </summary>
        public static bool ChangeColor(Color oldColor, ref Color newColor)
        {
            using (ColorDialog colorDialog = new ColorDialog())
            {
                colorDialog.Color = oldColor;
                if (colorDialog.ShowDialog() == DialogResult.OK)
                {
                    newColor = colorDialog.Color;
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
