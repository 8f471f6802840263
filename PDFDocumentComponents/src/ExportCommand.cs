/*
 * Exports every page of the current document as images, after asking for a target name. Each page
 * is rendered to a bitmap at its own resolution. JPEG targets and one-page documents get one file
 * per page, while a TIFF target with several pages becomes a single multipage file. That file is
 * built across calls: the first page is saved with MultiFrame and kept in m_firstImage, later
 * pages are appended, and a final Flush closes the file and resets the state.
 */
using System;
using System.Drawing.Imaging;
using System.Drawing;
using System.Runtime.InteropServices;
using BitMiracle.LibTiff.Classic;

namespace PDFDocumentComponents
{
	public class ExportCommand : Command
	{
		#region Variables
		/// <summary>
		/// These fields carry the open multipage TIFF between addImageToMultipageFile calls and are
		/// set up by getParameters when the file is started.
		/// </summary>
		private ImageCodecInfo m_tiffCodecInfo;
		private EncoderParameters m_encoderParameters1;
		private EncoderParameters m_encoderParameters2;
		private EncoderParameters m_encoderParameters3;
		private bool m_isFirstImagePrinted = false;
		private Image m_firstImage;
		#endregion

		#region Instances
		private MainAppPresenter m_appPresenter;
		#endregion

		#region Constructors
		public ExportCommand()
		{
		}
		#endregion
	
		#region Methods
		#region Command implementation
		public MainAppPresenter AppPresenter
		{
			get
			{
				return m_appPresenter;
			}
			set
			{
				m_appPresenter = value;
			}
		}

		public override void Execute(bool addToHistory)
		{
			exportToImageFiles();
		}

		protected override void checkEnableState()
		{
			this.Enabled = (m_appPresenter != null && m_docPresenter != null && m_docPresenter.Document != null && m_docPresenter.Document.PageCount != 0) ? true : false;
		}
		#endregion

		private void exportToImageFiles()
		{
			GraphicsDocument doc = m_docPresenter.Document;
			string oldPath = null;
			string oldName = null;
			if (!String.IsNullOrEmpty(doc.FileName))
			{
				// With no file name yet, oldPath and oldName stay null for the save dialog.
				parseFileName(doc.FileName, out oldPath, out oldName);
			}
			string targetFileName = SaveCommandBase.GetFileNameToSave(oldPath, oldName, getSaveParameters(), m_docPresenter.Document, m_appPresenter.Properties.WorkingDirectory);
			if (String.IsNullOrEmpty(targetFileName))
			{
				return;
			}

			string targetFileExtention = SaveCommandBase.GetFileExtention(targetFileName).ToLowerInvariant();
			// Parsed again so numbered file names use the chosen folder and stem.
			if (targetFileName != doc.FileName)
			{
				parseFileName(targetFileName, out oldPath, out oldName);
			} 

			for (int i = 0; i < doc.PageCount; i++)
			{
				float resolution = doc.GetPage(i).PageResolution;
				Bitmap image = PrintCommandBase.PrintPage(doc, i, null, true, true, 0, 0, false, resolution, true, targetFileName);
				// Any extension other than "jpeg" is written as TIFF.
				if (targetFileExtention == "jpeg" || doc.PageCount == 1)
				{
					image.Save(targetFileName, targetFileExtention == "jpeg" ? ImageFormat.Jpeg : ImageFormat.Tiff);
					// The next target is named from the page just saved, so a three-page export to
					// out.jpeg writes out.jpeg, out_0.jpeg and out_1.jpeg.
					targetFileName = getNewFileName(oldPath, oldName, i, targetFileExtention);
				}
				else
				{					
					addImageToMultipageFile((Image)image, targetFileName);
				}				
			}
			if (m_isFirstImagePrinted)
			{
				try
				{
					m_firstImage.SaveAdd(m_encoderParameters3);
				}
				catch (NotImplementedException)
				{
					// libgdiplus (Mono) has written the whole file on Save already.
				}
				// The first page's bitmap stays in m_firstImage until here, so it is disposed only
				// after the flush.
				m_firstImage.Dispose();
				m_firstImage = null;
				m_isFirstImagePrinted = false;
			}								
		}	
		
		private void parseFileName(string fileName, out string path, out string name)
		{
			XmlUtilities.GetPathAndFileName(fileName, out path, out name);
			// The extension is stripped so getNewFileName can add its own.
			name = System.IO.Path.GetFileNameWithoutExtension(name);		
		}

		private string getNewFileName(string path, string name, int i, string ext)
		{
			return System.IO.Path.Combine(path, name + '_' + i  + '.' + ext);
		}
		
		/// <summary>
		/// Gets save parameters as an array string
		/// </summary>
		/// <returns>save parameters as an array string</returns>
		private string getSaveParameters()
		{
			// Pairs of label and pattern for the save dialog's filter.
			string arrayString = "JPEG (*.jpeg)|*.jpeg|TIFF (*.tiff)|*.tiff";
			return arrayString;
		}

		private void addImageToMultipageFile(Image image, string targetFile)
		{
			// A null m_firstImage also marks that the file has not been started yet.
			if (m_firstImage == null)
			{
				getParameters();
				m_firstImage = image;
				m_firstImage.Save(targetFile, m_tiffCodecInfo, m_encoderParameters1);
				m_isFirstImagePrinted = true;//we have already printed the first image, so we want to do that only once
			}
			else
			{
				Image image2 = image;
				try
				{
					// Each later page becomes a new frame of the file opened by the first save,
					// and its bitmap is disposed afterwards.
					m_firstImage.SaveAdd(image2, m_encoderParameters2);
				}
				catch (NotImplementedException)
				{
					// libgdiplus (Mono) appends no frames, so LibTiff appends the page.
					appendPage(targetFile, (Bitmap)image2);
				}
				image2.Dispose();
			}
		}

		/// <summary>
		/// Appends the page to the TIFF file as a new directory of 8-bit RGB rows.
		/// </summary>
		private static void appendPage(string targetFile, Bitmap page)
		{
			// Opening in append mode adds the page as a new directory after the existing ones;
			// disposing the Tiff closes the file.
			using (Tiff tiff = Tiff.Open(targetFile, "a"))
			{
				tiff.SetField(TiffTag.IMAGEWIDTH, page.Width);
				tiff.SetField(TiffTag.IMAGELENGTH, page.Height);
				tiff.SetField(TiffTag.SAMPLESPERPIXEL, 3);
				tiff.SetField(TiffTag.BITSPERSAMPLE, 8);
				tiff.SetField(TiffTag.PHOTOMETRIC, Photometric.RGB);
				tiff.SetField(TiffTag.PLANARCONFIG, PlanarConfig.CONTIG);
				tiff.SetField(TiffTag.XRESOLUTION, page.HorizontalResolution);
				tiff.SetField(TiffTag.YRESOLUTION, page.VerticalResolution);
				tiff.SetField(TiffTag.RESOLUTIONUNIT, ResUnit.INCH);
				// LockBits gives 24-bit RGB rows. Each row is copied from Scan0 plus y times
				// Stride, because Stride can be larger than the three bytes per pixel written to
				// the TIFF.
				BitmapData data = page.LockBits(new Rectangle(Point.Empty, page.Size), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
				byte[] row = new byte[page.Width * 3];
				for (int y = 0; y < page.Height; y++)
				{
					Marshal.Copy(data.Scan0 + y * data.Stride, row, 0, row.Length);
					// GDI+ keeps blue first, TIFF red first.
					for (int x = 0; x < row.Length; x += 3)
					{
						byte blue = row[x];
						row[x] = row[x + 2];
						row[x + 2] = blue;
					}
					tiff.WriteScanline(row, y);
				}
				page.UnlockBits(data);
			}
		}

		private void getParameters()
		{
			foreach (ImageCodecInfo ici in ImageCodecInfo.GetImageEncoders())
			{
				// If several encoders report image/tiff, the last one wins.
				if (ici.MimeType == "image/tiff")
				{
					m_tiffCodecInfo = ici;
				}
			}

			Encoder myEncoder;
			EncoderParameter myEncoderParameter1;
			EncoderParameter myEncoderParameter2;
			EncoderParameter myEncoderParameter3;

			// All three set SaveFlag: MultiFrame for the first Save, FrameDimensionPage for each
			// added page, Flush for the final SaveAdd.
			myEncoder = Encoder.SaveFlag;
			myEncoderParameter1 = new EncoderParameter(myEncoder, (long)EncoderValue.MultiFrame);
			myEncoderParameter2 = new EncoderParameter(myEncoder, (long)EncoderValue.FrameDimensionPage);
			myEncoderParameter3 = new EncoderParameter(myEncoder, (long)EncoderValue.Flush);

			m_encoderParameters1 = new EncoderParameters(1);
			m_encoderParameters1.Param[0] = myEncoderParameter1;
			m_encoderParameters2 = new EncoderParameters(1);
			m_encoderParameters2.Param[0] = myEncoderParameter2;
			m_encoderParameters3 = new EncoderParameters(1);
			m_encoderParameters3.Param[0] = myEncoderParameter3;
		}		
		#endregion
	}
}
