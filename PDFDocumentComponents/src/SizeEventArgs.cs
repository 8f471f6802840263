/*
 * Carries a single SizeF value for size-related events. The value is fixed by the constructor and
 * exposed read-only.
 */
namespace PDFDocumentComponents
{
  using System;
  using System.Drawing;


  public class SizeEventArgs : System.EventArgs
  {
    private System.Drawing.SizeF m_size = System.Drawing.SizeF.Empty;

    public SizeEventArgs(System.Drawing.SizeF size)
    {
      m_size = size;
    }

    public SizeF Size
    {
      get { return m_size; }
    }


  }
}
