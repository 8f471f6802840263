/*
 * Chooses and runs the right delete for one element. Text inside a text-capable element is deleted
 * as text; otherwise the element itself is removed through an add/delete item command, which uses
 * a separate type when the element is the page background. The static chooser is internal so other
 * callers can share it. Execute passes true for the filler flag when the project is PDFFiller or
 * FillerPilot.
 */
using System.Windows.Forms;

namespace PDFDocumentComponents
{
	public class DeleteElementOrTextCommand : Command
	{
		#region privat fields
		private static DeleteElementOrTextCommand m_uniqueObj;
        private UIElement m_element; 
		#endregion
		#region constructors
		public DeleteElementOrTextCommand()
		{

		}
		#endregion
		#region public methods

		public static DeleteElementOrTextCommand Instance()
		{
			if (m_uniqueObj == null)
				m_uniqueObj = new DeleteElementOrTextCommand();
			return m_uniqueObj;
		}
		public UIElement Element
		{
			set 
			{
                m_element = value; 
			}
		}


		public override void Execute(bool addToHistory)
		{
			if (!canContinue())
			{
				return;
			}
			Command command = GetElementOrTextDeleteCommand(
                m_element, 
                m_docPresenter,
                m_docPresenter.Project == ProjectType.PDFFiller || m_docPresenter.Project == ProjectType.FillerPilot);
			command.Execute();
		}
        internal static Command GetElementOrTextDeleteCommand(
            UIElement element,
            DocumentPresenter docPresenter,
            bool isFiller)
        {      
            // A null element goes straight to the item command, which then carries no page and no
            // element.
            if (element == null)
            {
                return getAddDeleteItemCommandBase(
                    element, 
                    docPresenter);
            }
            // Text deletion is tried before the filler control rule, so an element that yields a
            // text block loses its text even in filler projects.
            if (UIElementUtilities.CanGetTextFromToTextBlock(element))
            {
                UIElement textElement = 
                    UIElementUtilities.GetTextBlockUIElement(element);
                if (textElement != null)
                {
                    DeleteTextCommand command = new DeleteTextCommand(textElement);
                    command.DocumentPresenter = docPresenter;
                    return command;
                }
            }
            // In filler projects a control is not passed on: the item command is built with a null
            // element, and therefore with a null page.
            if (isFiller && UIElementUtilities.IsControl(element))
            {
                return getAddDeleteItemCommandBase(
                    null,
                    docPresenter);
            }
            return getAddDeleteItemCommandBase(
                element, 
                docPresenter);
        }
		#endregion
		#region protected methods
		protected override void checkEnableState()
		{
			Enabled = (m_element != null);			
		}
		#endregion
		#region private methods

        /// <summary>
        /// The page is resolved from the element's body. A null element leaves page null, so the
        /// background comparison is skipped and a DeleteElement command is returned.
        /// </summary>
        private static Command getAddDeleteItemCommandBase(
            UIElement element, 
            DocumentPresenter docPresenter)
        {
            GraphicsPage page=null;
            if (element != null)
            {
                page = element.Body.Page as GraphicsPage;
            }
            AddDeleteItemCommandBase result;
            // When the element is the page's own background, the command gets the DeleteBackground
            // type instead of DeleteElement.
            if (page != null && page.Background == element)
            {
                result = new AddDeleteItemCommandBase(AddDeleteItemCommandType.DeleteBackground);
            }
            else
            {
                result = new AddDeleteItemCommandBase(AddDeleteItemCommandType.DeleteElement);
            }
            result.DocumentPresenter = docPresenter;
            result.Page = page;
            result.Element = element;

            return result;
        }
        #endregion
	}
}
