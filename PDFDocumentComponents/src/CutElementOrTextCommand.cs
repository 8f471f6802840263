/*
 * Singleton command that cuts either the text inside an element or the element itself. Execute
 * passes the stored element, plus whether the project is PDFFiller or FillerPilot, to
 * GetElementOrTextCutCommand. That method returns a fresh command, which Execute then runs.
 */
namespace PDFDocumentComponents
{
	public class CutElementOrTextCommand : Command
	{
		#region variables
		private static CutElementOrTextCommand g_instance;

		private UIElement m_element;
		#endregion

		#region constructor
		public CutElementOrTextCommand()
		{
		}
		#endregion

		#region static methods
		public static CutElementOrTextCommand Instance()
		{
			if (g_instance == null)
			{
				g_instance = new CutElementOrTextCommand();
			}

			return g_instance;
		}
		#endregion

		#region properties
		public UIElement Element
		{
			set
			{
				m_element = value;
			}
		}
		#endregion

		public override void Execute(bool addToHistory)
		{
			if (!canContinue())
			{
				return;
			}

			Command command = GetElementOrTextCutCommand(m_element, m_docPresenter, (m_docPresenter.Project == ProjectType.PDFFiller || m_docPresenter.Project == ProjectType.FillerPilot));
			command.Execute();

		}


		internal static Command GetElementOrTextCutCommand(UIElement element, DocumentPresenter docPresenter, bool isFiller)
		{
			// A null element still yields a CutElementCommand, with no page and no element.
			if (element == null)
			{
				return getCutElementCommand(element, docPresenter);
			}

			// Text cut wins whenever the element can give its text to a text block and that block
			// is found; otherwise control falls through to the element checks.
			if (UIElementUtilities.CanGetTextFromToTextBlock(element))
			{

				UIElement textBlock = UIElementUtilities.GetTextBlockUIElement(element);
				if (textBlock != null)
				{
					CutTextCommand cutTextCommand = new CutTextCommand(textBlock);
					cutTextCommand.DocumentPresenter = docPresenter;
					return cutTextCommand;
				}
			}
			// In filler projects a control is not cut as an element: the returned
			// CutElementCommand carries a null element and a null page.
			if (isFiller && UIElementUtilities.IsControl(element))
			{
				return getCutElementCommand(null, docPresenter);
			}
			return getCutElementCommand(element, docPresenter);
		}


		#region methods

		protected override void checkEnableState()
		{
			if (m_element == null)
			{
				Enabled = false;
			}
			else
			{
				Enabled = true;
			}
		}

		private static Command getCutElementCommand(UIElement element, DocumentPresenter docPresenter)
		{
			GraphicsPage gPage = null;
			// The page is taken from the element's body only when it is a GraphicsPage; otherwise
			// it stays null.
			if (element != null)
			{
				gPage = element.Body.Page as GraphicsPage;
			}
			CutElementCommand cutElementCommand = new CutElementCommand();
			cutElementCommand.DocumentPresenter = docPresenter;
			cutElementCommand.Page = gPage;
			cutElementCommand.Element = element;

			return cutElementCommand;
		}
		#endregion
	}
}
