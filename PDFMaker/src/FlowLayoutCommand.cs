/*
 * Switches a MainForm to the flow layout document view and keeps this command's Checked flag in
 * step with the form's current view type. Assigning Form moves the OnDocumentViewChanged
 * subscription from the old form to the new one. Because of that, every view change on the
 * attached form reruns checkCheckState, whether this command or something else caused it.
 */
using System;
using PDFDocumentComponents;

namespace PDFMaker
{
  internal class FlowLayoutCommand : Command
  {
    private MainForm m_form;

    public FlowLayoutCommand()
    {
      this.checkEnableState();
      this.checkCheckState();
    }

    public MainForm Form
    {
      set
      {
        if (this.m_form == value)
          return;

        // Detach from the previous form first, so a replaced form no longer drives this command's
        // check state.
        if (null != m_form)
        {
          m_form.OnDocumentViewChanged -= new EventHandler(m_mainForm_OnDocumentViewChanged);
        }

        m_form = value;

        if (null != m_form)
        {
          m_form.OnDocumentViewChanged += new EventHandler(m_mainForm_OnDocumentViewChanged);
        }

        checkEnableState();
      }
    }
    
    public override void Execute(bool addToHistory)
    {
      m_form.SetDocumentView(DocumentViewType.FlowLayout);
    }

    public override void UnExecute()
    {
    }

    public override bool Reversible()
    {
      return false;
    }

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

    protected override void checkCheckState()
    {
      // Checked is true only while a form is attached and that form reports FlowLayout as its view
      // type.
      if (m_form != null && (DocumentViewType.FlowLayout == m_form.DocumentViewType))
      {
        this.Checked = true;
      }
      else
      {
        this.Checked = false;
      }
    }

    private void m_mainForm_OnDocumentViewChanged(object sender, EventArgs e)
    {
      this.checkCheckState();
    }
  }
}
