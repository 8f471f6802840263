/*
 * Toggles grid drawing for the current document. Execute flips the document's DrawGrid flag, sets
 * Checked to the new value and refreshes the view. It then also flips the DrawGrid property of the
 * application's settings presenter.
 */
namespace PDFDocumentComponents
{
  public class ChangeDrawGridCommand : Command
  {
    private static ChangeDrawGridCommand s_instance;

    public ChangeDrawGridCommand()
    {
    }

    public static ChangeDrawGridCommand Instance()
    {
      if (s_instance == null)
        s_instance = new ChangeDrawGridCommand();
      return s_instance;
    }

    public override void Execute(bool addToHistory)
    {
      if (!canContinue())
        return;

      performExecute();

      // The settings flag is flipped independently of the document flag, so the two stay equal
      // only if they were equal before.
      IPropertiesSettingsPresenter draw_grid_prop = m_docPresenter.MainAppPresenter.Properties;
      draw_grid_prop.DrawGrid = ! draw_grid_prop.DrawGrid;
    }

    protected override void checkEnableState()
    {
      Enabled = (m_docPresenter != null && m_docPresenter.Document != null );
    }

    protected override void checkCheckState()
    {
      Checked = (m_docPresenter != null && m_docPresenter.Document != null && m_docPresenter.Document.DrawGrid == true);
    }

    private void performExecute()
    {
      // Assigns and reads in one expression: a document with DrawGrid false ends with DrawGrid
      // true and Checked true.
      Checked = (m_docPresenter.Document.DrawGrid = !m_docPresenter.Document.DrawGrid);
      m_docPresenter.RefreshView();
    }

  }
}
