namespace PDFDocumentComponents
{
  using System.Windows.Forms;

  /// <summary>
  /// A shared command that switches the main application to the tabbed document view. It is enabled
  /// once an application presenter is set, and it shows as checked while that presenter's current
  /// view type is Tab.
  /// </summary>
  public class TabCommand : Command
  {
    private static TabCommand m_tabCommand;
    private MainAppPresenter m_appPresenter;

    public TabCommand()
    {
    }

    public static TabCommand Instance()
    {
      if (null == m_tabCommand)
      {
        m_tabCommand = new TabCommand();
      }
      return m_tabCommand;
    }

    public MainAppPresenter AppPresenter
    {
      set
      {
        m_appPresenter = value;
      }
    }



    public override void Execute(bool addToHistory)
    {
      if (!canContinue())
      {
        return;
      }
      m_appPresenter.SetDocumentView(DocumentViewType.Tab);
    }

    protected override void checkEnableState()
    {
      Enabled = (null != m_appPresenter);
    }

    protected override void checkCheckState()
    {
      // The null check comes first, so an unset presenter reads as unchecked rather than failing.
      Checked = ((null != m_appPresenter) && (DocumentViewType.Tab == m_appPresenter.DocumentViewType));
    }

  }
}
