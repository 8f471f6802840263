/*
 * Prints the whole document straight to the printer with no display step, after a FillerPilot
 * check that all required fields are filled. The document is in print state while printing runs
 * and is returned to read state and refreshed afterwards, including when printing throws.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
	public class DirectPrintCommand : PrintCommandBase
	{
		private static DirectPrintCommand m_uniqueObj;
		public DirectPrintCommand()
		{
			m_isDisplay = false;
		}

		public static DirectPrintCommand Instance()
		{
			if (m_uniqueObj == null)
				m_uniqueObj = new DirectPrintCommand();
			return m_uniqueObj;
		}
		#region public methods
		public override void Execute(bool addToHistory)
		{
			if (!canContinue())
			{
				return;
			}
            if (m_docPresenter.MainAppPresenter.Project == ProjectType.FillerPilot && 
                !m_docPresenter.Document.IsAllRequiredFieldsFilled())
            {                
                MessageBox.Show(
                    Properties.Resource.ISNOTFILLED,
                    Properties.Resource.WARNING, 
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }
			// The page range is reset to the full document on every run. For example, a 5-page
			// document prints pages 1 to 5, with the current page index starting at 0.
			CurrentPage = 0;
			PrintDocument.PrinterSettings.FromPage = 1;
			PrintDocument.PrinterSettings.ToPage = Document.PageCount;
			Document.DocState = DocState.Print;
			try
			{
                try
                {
                    PrintDocument.Print();
                }
                catch (System.ComponentModel.Win32Exception win32Ex)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine(win32Ex.Message);
                    sb.AppendLine(win32Ex.ErrorCode.ToString());
                    sb.AppendLine(win32Ex.NativeErrorCode.ToString());
                    sb.AppendLine(win32Ex.StackTrace);
                    sb.AppendLine(win32Ex.Source);
                    Exception baseEx = win32Ex.GetBaseException();
                    sb.AppendLine(baseEx.Message);

                    Log.WriteException(sb.ToString());
                }
			}
            catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Properties.Resource.ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
				Log.WriteException(ex);
			}
			Document.DocState = DocState.Read;
			m_docPresenter.RefreshView();
		}
		#endregion

	}
}
