/*
 * Applies one AnchorStyles value to the Align of the SizeArrowBase held by a UIElement and lets it
 * be undone. SArrow and Align are set before Execute, either directly or through CreateCommand. A
 * recording run of Execute reads the old value, stops when nothing would change, writes the new
 * value and pushes a copy of itself into the presenter's history. A replay run only writes the new
 * value again. UnExecute writes back the value read in the recording run, and every path that
 * changes the arrow ends by updating the parent page.
 */
using System;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Places the dimension line of a size arrow on one side of its box (Top: left or top side,
    /// Bottom: right or bottom side) or in the middle (None). Undo restores the old place.
    /// </summary>
    public class ChangeAlignSizeArrowCommand : ElementCommandWithoutSizeChanging
    {
        #region Fields

        /// <summary>
        /// The place to apply; only Align writes it, and Clone copies it.
        /// </summary>
        private AnchorStyles m_align;
        /// <summary>
        /// Filled only by the recording run of Execute, so UnExecute depends on that run having
        /// happened first.
        /// </summary>
        private AnchorStyles m_oldAlign;

        #endregion

        #region Constructors

        public ChangeAlignSizeArrowCommand()
        {
        }

        /// <summary>
        /// The history gets this copy rather than the instance itself, so setting Align on this
        /// instance later leaves the recorded entry unchanged.
        /// </summary>
        public ChangeAlignSizeArrowCommand Clone()
        {
            ChangeAlignSizeArrowCommand command = new ChangeAlignSizeArrowCommand();
            command.AllowUpdating = this.AllowUpdating;
            command.m_docPresenter = this.m_docPresenter;
            command.m_element = this.m_element;
            command.m_align = this.m_align;
            command.m_oldAlign = this.m_oldAlign;

            return command;
        }

        #endregion

        #region Properties

        public AnchorStyles Align
        {
            set
            {
                m_align = value;
            }
        }

        public UIElement SArrow
        {
            set
            {
                // Null is let through; any other element needs a SizeArrowBase body, because
                // Execute, UnExecute and CheckCheckedState cast to it.
                if (value != null && !(value.Body is SizeArrowBase))
                {
                    throw new ArgumentException("not valid type");
                }
                m_element = value;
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

            // False is the replay from history, where the old value is already stored and no
            // comparison is needed.
            if (addToHistory)
            {
                m_oldAlign = (m_element.Body as SizeArrowBase).Align;
                // Setting Top on an arrow that is already Top leaves Executed false, changes
                // nothing and records nothing.
                Executed = m_oldAlign != m_align;
                if (!Executed)
                {
                    return;
                }
                (m_element.Body as SizeArrowBase).Align = m_align;
                // Called after the write, so the copy holds both the old and the new place.
                addCloneToHistory();
            }
            else
            {
                (m_element.Body as SizeArrowBase).Align = m_align;
            }

            updateParentPage();
        }

        public override void UnExecute()
        {
            (m_element.Body as SizeArrowBase).Align = m_oldAlign;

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
            // Only null is checked here; the body type is not looked at.
            if (element == null)
            {
                return false;
            }
            return true;
        }

        protected override void checkCheckState()
        {
            Checked = CheckCheckedState(m_element, m_align);
        }

        /// <summary>
        /// True when the size arrow already has the place.
        /// </summary>
        public static bool CheckCheckedState(UIElement element, AnchorStyles align)
        {
            if (element == null)
            {
                return false;
            }
            return (element.Body as SizeArrowBase).Align == align;
        }

        public static Command CreateCommand(DocumentPresenter docPresenter, UIElement element, AnchorStyles align)
        {
            ChangeAlignSizeArrowCommand command = new ChangeAlignSizeArrowCommand();
            command.DocumentPresenter = docPresenter;
            command.SArrow = element;
            command.Align = align;

            return command;
        }

        private void addCloneToHistory()
        {
            CommandsHistory history = m_docPresenter.CommandsHistory;
            // With no history the change is still applied but cannot be undone.
            if (history != null)
            {
                history.AddCommand(this.Clone());
            }
        }

        #endregion
    }
}
