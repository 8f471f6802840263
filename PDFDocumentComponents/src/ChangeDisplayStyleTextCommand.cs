/*
 * Toggles toolbar items between text-only and image-only display. The shared instance becomes
 * enabled once AppPresenter and ToolbarCustomization are both set. Execute flips Checked, stores
 * Text or Image in the toolbar customization to match, and then asks the application presenter to
 * update the toolbar with the new style.
 */
using System.Windows.Forms;

namespace PDFDocumentComponents
{
  public class ChangeDisplayStyleTextCommand : Command
  {
    private static ChangeDisplayStyleTextCommand s_instance;
    private MainAppPresenter m_appPresenter;
    private ToolbarCustomization m_toolbarCustomization;

    public ChangeDisplayStyleTextCommand()
    {
    }

    /// <summary>
    /// Creates the shared instance on the first call and returns that same object afterwards.
    /// </summary>
    public static ChangeDisplayStyleTextCommand Instance()
    {
      if (s_instance == null)
      {
        s_instance = new ChangeDisplayStyleTextCommand();
      }
      return s_instance;
    }

    public MainAppPresenter AppPresenter
    {
      set
      {
        this.m_appPresenter = value;
      }
    }

    public ToolbarCustomization ToolbarCustomization
    {
      set
      {
        this.m_toolbarCustomization = value;
      }
    }

    public override void Execute(bool addToHistory)
    {
      if (!this.canContinue())
      {
        return;
      }
      this.performExecute();
    }

    protected override void checkEnableState()
    {
      this.Enabled = (this.m_appPresenter != null && this.m_toolbarCustomization != null);
    }

    protected override void checkCheckState()
    {
      // Checked is true only while both dependencies are set and the stored style is Text.
      this.Checked = (this.m_appPresenter != null && this.m_toolbarCustomization != null && this.m_toolbarCustomization.DisplayStyle == System.Windows.Forms.ToolStripItemDisplayStyle.Text);

    }

    private void performExecute()
    {
      // Switching on stores Text, and switching off stores Image rather than ImageAndText, so
      // unchecking Text never returns to the combined style.
      this.Checked = !this.Checked;

      if (this.Checked)
      {
        m_toolbarCustomization.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      }
      else
      {
        m_toolbarCustomization.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      }
      // Runs after either branch, so the toolbar is updated for both style changes.
      this.m_appPresenter.UpdateToolbarDisplayStyle();
    }
  }
}
