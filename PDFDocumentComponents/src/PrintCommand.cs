/*
 * Prints a graphics document from a user command. It first checks the document state and, for one
 * project type, that required fields are filled. It then takes choices from a print-options dialog
 * and the standard print dialog, stores them in the base class, the properties presenter and the
 * document, and starts the PrintDocument; the base class's page events draw each page. For a
 * document containing EMF content whose chosen printer lacks the direct-printing attribute, the
 * printer's level-2 info is read before printing, the attribute is set, and after printing the
 * earlier snapshot is written back, all through winspool.drv calls.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Printing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

using PDFDocumentComponents.Properties;

namespace PDFDocumentComponents
{
	public class PrintCommand : PrintCommandBase
	{
		/// <summary>
		/// PRINTER_INFO_2 structure
		/// </summary>
		internal struct PRINTER_INFO_2
		{
			public string pServerName;
			public string pPrinterName;
			public string pShareName;
			public string pPortName;
			public string pDriverName;
			public string pComment;
			public string pLocation;
			public int pDevMode;
			public string pSepFile;
			public string pPrintProcessor;
			public string pDatatype;
			public string pParameters;
			public int pSecurityDescriptor;
			public int Attributes;
			public int Priority;
			public int DefaultPriority;
			public int StartTime;
			public int UntilTime;
			public int Status;
			public int JobsCount;
			public int AveragePPM;
		}

		/// <summary>
		/// Layout of the native defaults block given to OpenPrinter; here both pointer fields are
		/// zero and only DesiredAccess is set.
		/// </summary>
		internal struct PrinterDefaults
		{
			public int pDatatype;
			public int pDevMode;
			public int DesiredAccess;
		}

		internal const int STANDARD_RIGHTS_REQUIRED = 0x000f0000;
		internal const int PRINTER_ACCESS_USE = 0x00000008;
		internal const int PRINTER_ACCESS_ADMINISTER = 0x00000004;
		/// <summary>
		/// Full access joins the standard required rights with the use and administer rights; the
		/// administer right is what SetPrinter needs to change printer attributes.
		/// </summary>
		internal const int PRINTER_ALL_ACCESS = (STANDARD_RIGHTS_REQUIRED |
		   PRINTER_ACCESS_ADMINISTER | PRINTER_ACCESS_USE);

		/// <summary>
		/// Attribute bit for printing directly to the printer instead of through the spooler; it is
		/// tested in getPrinterDefaultSetting and added in setPrinterDefaultSetting.
		/// </summary>
		internal const int PRINTER_ATTRIBUTE_DIRECT = 0x00000002;

		/// <summary>
		/// Created by the first call to Instance() and returned by every later call.
		/// </summary>
		private static PrintCommand s_printCommand = null;

		public PrintCommand()
		{
			m_isDisplay = false;
		}

		[DllImport("winspool.drv", EntryPoint = "OpenPrinter", SetLastError = true, CharSet = CharSet.Auto)]
		private static extern bool OpenPrinter([MarshalAs(UnmanagedType.LPTStr)] string pPrinterName, out IntPtr phPrinter, ref PrinterDefaults pDefaults);

		[DllImport("winspool.drv", EntryPoint = "ClosePrinter")]
		private static extern int ClosePrinter(IntPtr phPrinter);

		[DllImport("winspool.drv", EntryPoint = "PrinterProperties", SetLastError = true)]
		private static extern bool PrinterProperties(IntPtr hWnd, IntPtr hPrinter);

		[DllImport("winspool.drv", EntryPoint = "GetPrinter", SetLastError = true)]
		public static extern bool GetPrinter(
			IntPtr hPrinter,
			int dwLevel,
			IntPtr pPrinter,
			int dwBuf,
			out int dwNeeded
			);

		/// <summary>
		/// Bound to the ANSI entry point, so the struct's string fields are marshalled as ANSI when
		/// written back; Command 0 applies the level-2 data in the buffer as given.
		/// </summary>
		[DllImport("winspool.drv", EntryPoint = "SetPrinterA", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
		private static extern bool SetPrinter(
			IntPtr hPrinter,
			int dwLevel,
			IntPtr pPrinter,
			int Command
			);

		public static PrintCommand Instance()
		{
			if (s_printCommand == null)
			{
				s_printCommand = new PrintCommand();
			}
			return s_printCommand;
		}

		/// <summary>
		/// Returns without printing unless canContinue() passes and the document is in the Read
		/// state. If the options dialog is accepted but the print dialog is cancelled, the chosen
		/// background, image mode and offsets are already stored.
		/// </summary>
		public override void Execute(bool addToHistory)
		{
			if (!canContinue())
			{
				return;
			}

			if (Document.DocState != DocState.Read)
			{
				return;
			}

			if (m_docPresenter.MainAppPresenter.Project == ProjectType.FillerPilot)
			{
				if (!m_docPresenter.Document.IsAllRequiredFieldsFilled())
				{
					MessageBox.Show(Resource.ISNOTFILLED, Resource.WARNING, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
			}

			IPropertiesSettingsPresenter propertiesPresenter = m_docPresenter.MainAppPresenter.Properties;

			PrintOptions dialog1 = new PrintOptions();
			// The dialog starts from the properties presenter for background and image mode and
			// from the document for the offsets; the accepted choices are saved back to those same
			// places.
			dialog1.PrintBackground = propertiesPresenter.PrintBackground;
			dialog1.PrintAsImage = propertiesPresenter.PrintAsImage;
			dialog1.PrintOffsetLeft = Document.PrintOffsetLeft;
			dialog1.PrintOffsetTop = Document.PrintOffsetTop;

			if (dialog1.ShowDialog() == DialogResult.OK)
			{
				PrintBackground = dialog1.PrintBackground;
				PrintAsImage = dialog1.PrintAsImage;
				PrintOffsetLeft = dialog1.PrintOffsetLeft;
				PrintOffsetTop = dialog1.PrintOffsetTop;

				propertiesPresenter.PrintBackground = PrintBackground;
				propertiesPresenter.PrintAsImage = PrintAsImage;

				Document.PrintOffsetLeft = dialog1.PrintOffsetLeft;
				Document.PrintOffsetTop = dialog1.PrintOffsetTop;

				PrintDialog printDialog = new PrintDialog();
				printDialog.UseEXDialog = true;
				printDialog.Document = PrintDocument;

				// With one page the page-range choice stays off; with more, the range is bounded
				// to 1..PageCount, so a 5-page document allows pages 1 to 5.
				if (Document.PageCount > 1)
				{
					printDialog.AllowSomePages = true;
					printDialog.PrinterSettings.FromPage = 1;
					printDialog.PrinterSettings.ToPage = Document.PageCount;
					printDialog.PrinterSettings.MinimumPage = 1;
					printDialog.PrinterSettings.MaximumPage = Document.PageCount;
				}

				if (printDialog.ShowDialog() == DialogResult.OK)
				{
					PrintDocument.PrinterSettings.PrinterName = printDialog.PrinterSettings.PrinterName;

					// Only documents with EMF content take the direct-printing switch, and only if
					// getPrinterDefaultSetting reports the bit clear. A printer already set direct
					// is neither changed nor restored. printerAttributes keeps the snapshot needed
					// for the restore.
					bool needChangePrinterSettings = m_docPresenter.Document.ContainsEMF();
					PrintCommand.PRINTER_INFO_2 printerAttributes = new PrintCommand.PRINTER_INFO_2();
					if (needChangePrinterSettings) {
						needChangePrinterSettings = getPrinterDefaultSetting(printDialog.PrinterSettings.PrinterName, ref printerAttributes);
					}
					if (needChangePrinterSettings) {
						setPrinterDefaultSetting(printDialog.PrinterSettings.PrinterName, true, printerAttributes);
					}

					// DocumentName is the job name shown in the print queue, taken from the
					// document's file name.
					if (Document.FileName != null)
					{
						string fileName;
						XmlUtilities.GetFileName(Document.FileName, out fileName);
						PrintDocument.DocumentName = fileName;
					}

					// The dialog works on the PrintDocument's own PrinterSettings. For All Pages,
					// From and To are reset to 1..PageCount, because OnPrintPage in the base class
					// ends the job at ToPage.
					if (printDialog.PrinterSettings.PrintRange == PrintRange.AllPages)
					{
						printDialog.PrinterSettings.FromPage = 1;
						printDialog.PrinterSettings.ToPage = Document.PageCount;
					}

					// CurrentPage is zero-based while FromPage is one-based: printing pages 3 to 5
					// starts at index 2, and the page handler advances it after each page.
					CurrentPage = PrintDocument.PrinterSettings.FromPage - 1;
					// The Print state lasts only for the job. It is set back to Read below whether
					// Print returned or threw.
					Document.DocState = DocState.Print;

					try
					{
						// A Win32Exception from Print is only logged, with its codes, stack,
						// source and base message, and no message box. Any other exception is
						// shown to the user and logged.
						try {
							PrintDocument.Print();
						} catch (Win32Exception w32e) {
							StringBuilder errorDescription = new StringBuilder();
							errorDescription.AppendLine(w32e.Message);
							errorDescription.AppendLine(w32e.ErrorCode.ToString());
							errorDescription.AppendLine(w32e.NativeErrorCode.ToString());
							errorDescription.AppendLine(w32e.StackTrace);
							errorDescription.AppendLine(w32e.Source);
							Exception baseWin32E = w32e.GetBaseException();
							errorDescription.AppendLine(baseWin32E.Message);
							Log.WriteException(errorDescription.ToString());
						}
					}
					catch (Exception e)
					{
						MessageBox.Show(e.Message, Resource.ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
						Log.WriteException(e);
					}
					Document.DocState = DocState.Read;

					m_docPresenter.RefreshView();

					// The attributes are written back from the snapshot only when they were
					// switched before printing.
					if (needChangePrinterSettings) {
						setPrinterDefaultSetting(printDialog.PrinterSettings.PrinterName, false, printerAttributes);
					}
				}
			}
		}

		/// <summary>
		/// Opens the printer, asks GetPrinter for the size of the level-2 info, reads it into
		/// unmanaged memory and copies it into printerInfo2. Returns true only when that read
		/// succeeds and the direct bit is clear. It returns false if winspool.drv is missing, the
		/// printer cannot be opened or the info cannot be read.
		/// </summary>
		private bool getPrinterDefaultSetting(string printerName, ref PrintCommand.PRINTER_INFO_2 printerInfo2)
		{
			bool result = false;
			IntPtr hPrinter = new System.IntPtr();

			PrinterDefaults ptrPrinterDefaults;
			ptrPrinterDefaults.pDatatype = 0;
			ptrPrinterDefaults.pDevMode = 0;
			ptrPrinterDefaults.DesiredAccess = PRINTER_ALL_ACCESS;
			bool openPrinterResult = false;
			try
			{
				openPrinterResult = OpenPrinter(printerName, out hPrinter, ref ptrPrinterDefaults);
			}
			catch (DllNotFoundException)
			{
				// No winspool.drv (Mono prints through CUPS): the printer is left as it is, so
				// nothing is switched or restored either.
			}
			int foo = Marshal.GetLastWin32Error();
			if (!openPrinterResult)
			{
				// Nothing was opened, so there is no handle to close.
				return result;
			}

			int needed = 0;

			// The call with a null buffer and zero size only reports the byte count needed, which
			// covers the strings stored after the struct. A count of zero skips the read.
			openPrinterResult = GetPrinter(hPrinter, 2, System.IntPtr.Zero, 0, out needed);
			if (needed > 0)
			{
				IntPtr ptrSetting = Marshal.AllocHGlobal(needed);
				openPrinterResult = GetPrinter(hPrinter, 2, ptrSetting, needed, out needed);
				if (openPrinterResult)
				{
					PrintCommand.PRINTER_INFO_2 ptrPrinterSetting = new PrintCommand.PRINTER_INFO_2();
					// The string fields become managed strings here, so the snapshot outlives the
					// freed buffer; its pointer fields still hold addresses inside that buffer.
					ptrPrinterSetting = (PrintCommand.PRINTER_INFO_2)Marshal.PtrToStructure(ptrSetting, typeof(PrintCommand.PRINTER_INFO_2));
					printerInfo2 = ptrPrinterSetting;
					int settings = Convert.ToInt32(ptrPrinterSetting.Attributes);
					// ORing in the direct bit changes the value only if the bit was clear.
					// Attributes 0x40 become 0x42, which differs, so the result is true; 0x42
					// stays 0x42, so it is false.
					int testDirectState = settings | PRINTER_ATTRIBUTE_DIRECT;
					result = (settings != testDirectState);
				}
				Marshal.FreeHGlobal(ptrSetting);
			}
			ClosePrinter(hPrinter);
			foo = Marshal.GetLastWin32Error();
			return result;
		}

		/// <summary>
		/// Re-reads the level-2 info into a fresh buffer, overlays the snapshot from
		/// getPrinterDefaultSetting and writes it back with SetPrinter. With setting true the
		/// direct bit is added. With false the snapshot's attributes, taken while the bit was
		/// clear, are written as they are, which clears it again. This is only reached after
		/// getPrinterDefaultSetting succeeded. A failed open or read returns silently; a failed
		/// SetPrinter or an access violation is logged, not thrown.
		/// </summary>
		private void setPrinterDefaultSetting(string printerName, bool setting, PrintCommand.PRINTER_INFO_2 printerInfo2)
		{
			IntPtr hPrinter = new System.IntPtr();

			PrinterDefaults ptrPrinterDefaults;
			ptrPrinterDefaults.pDatatype = 0;
			ptrPrinterDefaults.pDevMode = 0;
			ptrPrinterDefaults.DesiredAccess = PRINTER_ALL_ACCESS;
			bool openPrinterResult = OpenPrinter(printerName, out hPrinter, ref ptrPrinterDefaults);
			int foo = Marshal.GetLastWin32Error();
			if (!openPrinterResult)
			{
				return;
			}

			int needed = 0;

			openPrinterResult = GetPrinter(hPrinter, 2, System.IntPtr.Zero, 0, out needed);
			if (needed > 0)
			{
				IntPtr ptrSetting = Marshal.AllocHGlobal(needed);
				openPrinterResult = GetPrinter(hPrinter, 2, ptrSetting, needed, out needed);
				if (openPrinterResult)
				{
					PrintCommand.PRINTER_INFO_2 ptrPrinterSetting = new PrintCommand.PRINTER_INFO_2();
					ptrPrinterSetting = (PrintCommand.PRINTER_INFO_2)Marshal.PtrToStructure(ptrSetting, typeof(PrintCommand.PRINTER_INFO_2));
					// The freshly read info is replaced by the snapshot taken before printing, so
					// the restore writes back the attributes as they were then; the device-mode and
					// security-descriptor pointers are kept from the fresh read, as they point into
					// the current buffer.
					int currentDevMode = ptrPrinterSetting.pDevMode;
					int currentSecurityDescriptor = ptrPrinterSetting.pSecurityDescriptor;
					ptrPrinterSetting = printerInfo2;
					ptrPrinterSetting.pDevMode = currentDevMode;
					ptrPrinterSetting.pSecurityDescriptor = currentSecurityDescriptor;
					if (setting)
					{
						ptrPrinterSetting.Attributes = ptrPrinterSetting.Attributes | PRINTER_ATTRIBUTE_DIRECT;
					}
					// fDeleteOld is false because the string pointers already in the buffer lie
					// inside the HGlobal block from the read and must not be freed on their own.
					// The snapshot's strings are marshalled into newly allocated native strings.
					Marshal.StructureToPtr(ptrPrinterSetting, ptrSetting, false);
					try {
						openPrinterResult = SetPrinter(hPrinter, 2, ptrSetting, 0);
						if (!openPrinterResult)
						{
							Exception setPrinterDefaultSettingException = new Exception("Setting of printer state 'Print directly to printer' was failed.");
							Log.WriteException(setPrinterDefaultSettingException);
						}
					} catch (AccessViolationException aace) {
						Log.WriteException(aace);
					}
				}
				Marshal.FreeHGlobal(ptrSetting);
			}
			ClosePrinter(hPrinter);
			foo = Marshal.GetLastWin32Error();
			return;
		}

		/// <summary>
		/// Sets each field of the struct it receives, strings to empty and numbers to zero.
		/// </summary>
		private void initPrinterInfo2(PrintCommand.PRINTER_INFO_2 Info2)
		{
			Info2.Attributes = 0;
			Info2.AveragePPM = 0;
			Info2.DefaultPriority = 0;
			Info2.JobsCount = 0;
			Info2.pComment = string.Empty;
			Info2.pDatatype = string.Empty;
			Info2.pDevMode = 0;
			Info2.pDriverName = string.Empty;
			Info2.pLocation = string.Empty;
			Info2.pParameters = string.Empty;
			Info2.pPortName = string.Empty;
			Info2.pPrinterName = string.Empty;
			Info2.pPrintProcessor = string.Empty;
			Info2.Priority = 0;
			Info2.pSecurityDescriptor = 0;
			Info2.pSepFile = string.Empty;
			Info2.pServerName = string.Empty;
			Info2.pShareName = string.Empty;
			Info2.StartTime = 0;
			Info2.Status = 0;
			Info2.UntilTime = 0;
		}

		/// <summary>
		/// Writes the level-2 info as "name = value" lines to a file of the given name under
		/// FolderPath.DefaultFolderPath. The first line is "path", holding the file's full path. An
		/// existing file of that name is overwritten.
		/// </summary>
		private void savePrinterProperties(string fileName, PrintCommand.PRINTER_INFO_2 properties)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(FolderPath.DefaultFolderPath);
			sb.Append("\\");
			sb.Append(fileName);

			using (TextWriter tw = new StreamWriter(sb.ToString()))
			{
				saveStringProperty(tw, "path", sb.ToString());
				saveStringProperty(tw, "pServerName", properties.pServerName);
				saveStringProperty(tw, "pPrinterName", properties.pPrinterName);
				saveStringProperty(tw, "pShareName", properties.pShareName);
				saveStringProperty(tw, "pPortName", properties.pPortName);
				saveStringProperty(tw, "pDriverName", properties.pDriverName);
				saveStringProperty(tw, "pComment", properties.pComment);
				saveStringProperty(tw, "pLocation", properties.pLocation);
				saveStringProperty(tw, "pDevMode", properties.pDevMode.ToString());
				saveStringProperty(tw, "pSepFile", properties.pSepFile);
				saveStringProperty(tw, "pPrintProcessor", properties.pPrintProcessor);
				saveStringProperty(tw, "pDatatype", properties.pDatatype);
				saveStringProperty(tw, "pParameters", properties.pParameters);
				saveStringProperty(tw, "pSecurityDescriptor", properties.pSecurityDescriptor.ToString());
				saveStringProperty(tw, "Attributes", properties.Attributes.ToString());
				saveStringProperty(tw, "Priority", properties.Priority.ToString());
				saveStringProperty(tw, "DefaultPriority", properties.DefaultPriority.ToString());
				saveStringProperty(tw, "StartTime", properties.StartTime.ToString());
				saveStringProperty(tw, "UntilTime", properties.UntilTime.ToString());
				saveStringProperty(tw, "Status", properties.Status.ToString());
				saveStringProperty(tw, "JobsCount", properties.JobsCount.ToString());
				saveStringProperty(tw, "AveragePPM", properties.AveragePPM.ToString());
			}
		}

		/// <summary>
		/// Writes one line ended by CR LF; a null value leaves just "name = ".
		/// </summary>
		private void saveStringProperty(TextWriter srtreamWriter, string name, string value)
		{
			srtreamWriter.Write(name);
			srtreamWriter.Write(" = ");
			srtreamWriter.Write(value);
			srtreamWriter.Write("\r\n");
		}
	}
}
