/*
 * Switches the application into and out of a filler project mode. Execute branches on Checked
 * before toggling it. When the command is off, it saves the current project and switches PDF to
 * PDFFiller and any other project to FillerPilot; when it is on, it restores the saved project.
 * Both paths reset borders on the selected document. Entering the mode also drops a pending new
 * element and returns the current page to General mode, and a similar reset runs whenever the
 * application presenter raises OnDocumentChanged.
 */
using System;

namespace PDFDocumentComponents
{
  public class ChangeFillerModeCommand : Command
  {
    private static ChangeFillerModeCommand s_instance;
    private MainAppPresenter m_appPresenter;
    /// <summary>
    /// Static, so the saved project is shared by all instances; it holds a real value only after an
    /// execution has entered the mode.
    /// </summary>
    private static ProjectType s_previousProject;

    public ChangeFillerModeCommand()
    {
    }

    public static ChangeFillerModeCommand Instance()
    {
      if (s_instance == null)
      {
        s_instance = new ChangeFillerModeCommand();
      }
      return s_instance;
    }

    public MainAppPresenter AppPresenter
    {
      set
      {
        // Detaches the handler from the old presenter before attaching it to the new one, so
        // replacing or clearing the presenter leaves no stale subscription and causes no duplicate
        // calls.
        if (this.m_appPresenter != null)
          m_appPresenter.OnDocumentChanged -= new EventHandler(ChangeFillerModeCommand_OnDocumentChanged);
        this.m_appPresenter = value;
        if (this.m_appPresenter != null)
          m_appPresenter.OnDocumentChanged += new EventHandler(ChangeFillerModeCommand_OnDocumentChanged);
      }
    }

    void ChangeFillerModeCommand_OnDocumentChanged(object sender, EventArgs e)
    {
      DocumentPresenter docPres = m_appPresenter.SelectedDocumentPresenter;
      if (docPres != null)
        docPres.ResetBorders();
      // Here the pending element is read from the application presenter and is not cleared, while
      // Execute reads and clears the document presenter's own element.
      if (docPres != null && m_appPresenter.NewElement != null)
      {
        PagePresenter pagePres = docPres.GetCurrentPagePresenter();
        if (pagePres != null)
          pagePres.Mode = Mode.General;
      }
    }

    public override void Execute(bool addToHistory)
    {
      if (!this.canContinue())
      {
        return;
      }

      // Example: with Project PDF and Checked false, PDF is saved, Project becomes PDFFiller and
      // Checked ends true; the next Execute restores PDF and unchecks the command.
      if (Checked == false)
      {
        s_previousProject = m_appPresenter.Project;
        if(m_appPresenter.Project == ProjectType.PDF )
          m_appPresenter.Project = ProjectType.PDFFiller;
        else
          m_appPresenter.Project = ProjectType.FillerPilot;

        DocumentPresenter docPres = m_appPresenter.SelectedDocumentPresenter;
        if (docPres != null)
          docPres.ResetBorders();
        if (docPres != null && docPres.NewElement != null)
        {
          docPres.NewElement = null;
          PagePresenter pagePres = docPres.GetCurrentPagePresenter();
          if ( pagePres != null )
            pagePres.Mode = Mode.General;
        }
      }
      else
      {
        m_appPresenter.Project = s_previousProject;
        DocumentPresenter docPres = m_appPresenter.SelectedDocumentPresenter;
        if (docPres != null)
          docPres.ResetBorders();
      }
      Checked = !Checked;
    }

    protected override void checkEnableState()
    {
      Enabled = (this.m_appPresenter != null);
    }
  }
}
