namespace PDFDocumentComponents
{
  using System.Windows.Forms;

  /// <summary>
  /// Switches the main window to the flow layout document view, all pages one under another.
  /// </summary>
  public class FlowLayoutCommand : Command
  {
    private static FlowLayoutCommand m_flowLayoutCommand;
    private MainAppPresenter m_appPresenter;

    public FlowLayoutCommand()
    {
    }

    /// <summary>
    /// Single shared instance, created on first call.
    /// </summary>
    public static FlowLayoutCommand Instance()
    {
      if (null == m_flowLayoutCommand)
      {
        m_flowLayoutCommand = new FlowLayoutCommand();
      }
      return m_flowLayoutCommand;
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
      m_appPresenter.SetDocumentView(DocumentViewType.FlowLayout);
    }

    protected override void checkEnableState()
    {
      // Disabled until an app presenter has been assigned.
      Enabled = (null != m_appPresenter);
    }

    protected override void checkCheckState()
    {
      // Shown as checked only while the flow layout view is the active view.
      Checked = ((null != m_appPresenter) && (DocumentViewType.FlowLayout == m_appPresenter.DocumentViewType));
    }

  }
}
