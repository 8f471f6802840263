/*
 * Wraps closing a MainForm as a command that cannot be undone. The command stays disabled until a
 * form is assigned. Executing it closes that form unless the form has already been disposed.
 */
using PDFDocumentComponents;

namespace PDFMaker
{
  internal class ExitCommand : Command
  {
    private MainForm m_form;

    public ExitCommand()
    {
      this.checkEnableState();
    }

    public MainForm Form
    {
      set
      {
        if (this.m_form == value)
          return;

        m_form = value;

        checkEnableState();
      }
    }
    
    public override void Execute(bool addToHistory)
    {
      if (false == m_form.IsDisposed)
      {
        m_form.Close();
      }
    }

    public override void UnExecute()
    {
    }

    public override bool Reversible()
    {
      return false;
    }

    /// <summary>
    /// Enabled simply mirrors whether a form is attached; the Form setter reruns this on every
    /// change.
    /// </summary>
    protected override void checkEnableState()
    {
      if (null != m_form)
      {
        this.Enabled = true;
      }
      else
      {
        this.Enabled = false;
      }
    }
  }
}
