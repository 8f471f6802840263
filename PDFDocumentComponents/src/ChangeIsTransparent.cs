/*
 * Toggles the transparency flag of one image element as an undoable command. Execute flips
 * ImageBase.IsTransparent and copies the new value into Checked. When asked to record history, it
 * marks itself executed and pushes a copy onto the presenter's CommandsHistory, then refreshes the
 * parent page. UnExecute performs the same flip, so undo and redo are both a toggle and depend on
 * being called in alternating order.
 */
using System;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
    public class ChangeIsTransparent : ElementCommandWithoutSizeChanging
    {
        #region Constructors
        
        public ChangeIsTransparent() : base()
        { }

        /// <summary>
        /// Copies the presenter, element and updating flag so the history entry keeps acting on the
        /// same image even if this instance's Image is reassigned later.
        /// </summary>
        internal ChangeIsTransparent Clone()
        {
            ChangeIsTransparent cloneCommand = new ChangeIsTransparent();
            
            cloneCommand.AllowUpdating = this.AllowUpdating;
            cloneCommand.m_docPresenter = this.m_docPresenter;
            cloneCommand.m_element = this.m_element;
            
            return cloneCommand;
        }
       
        #endregion

        #region Properties

        public UIElement Image
        {
            set
            {
                // Null is accepted and clears the target; any other element must have an ImageBase
                // body or the setter throws.
                if (value != null &&
                    !(value.Body is ImageBase))
                    throw new System.ArgumentException("not valid type");
                this.m_element = value;
            }
        }		
		#endregion
				
		#region Methods

        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
                return;

            // The flip happens before the history copy is made, though the copy holds no value of
            // its own; it only needs the element to toggle again.
            toggleIsTransparent();

            if (addToHistory)
            {
                Executed = true;
                cloneAndAddToHistory();
            }

            updateParentPage();
        }

        /// <summary>
        /// Undo is a second toggle: it restores the prior value only because the flag was flipped
        /// exactly once since the last Execute.
        /// </summary>
        public override void  UnExecute()
        {
            toggleIsTransparent();
            
            updateParentPage();
        }

        public override bool Reversible()
        {
            return true;
        }

        protected override void checkEnableState()
        {
            Enabled = (m_element != null &&
                        !((m_element.Body as GraphicsImage).IsMetafile));
        }

        protected override void checkCheckState()
        {
            Checked = (m_element != null &&
                        !((m_element.Body as GraphicsImage).IsMetafile) &&
                        ((m_element.Body as ImageBase).IsTransparent));
        }

        /// <summary>
        /// The assignment chains right to left: the body's flag is inverted first and that result
        /// becomes Checked, e.g. false turns into true and the command shows as checked.
        /// </summary>
        private void toggleIsTransparent()
        {
            Checked = (m_element.Body as ImageBase).IsTransparent = 
                !((m_element.Body as ImageBase).IsTransparent);
        }

        private void cloneAndAddToHistory()
        {
            CommandsHistory commandsHistory = m_docPresenter.CommandsHistory;
            // With no history attached, the change still applies but no copy is recorded for undo.
            if (commandsHistory != null)
                commandsHistory.AddCommand(this.Clone());
        }
        
        #endregion
    }
}
