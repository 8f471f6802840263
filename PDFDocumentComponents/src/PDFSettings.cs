using System;

namespace PDFDocumentComponents
{
	/// <summary>
	/// Output options and document information applied when a <see cref="PDFDocument"/> is saved.
	/// The option values come from the program's settings (see IPropertiesSettingsPresenter).
	/// </summary>
	public class PDFSettings
	{
		#region Properties
		/// <summary>
		/// Opens the written file in the system's PDF viewer after saving.
		/// </summary>
		public bool Autolaunch { get; set; }

		/// <summary>
		/// Compression option index of the options dialog: 0 "None", 1 "Flate (zip)".
		/// </summary>
		public int Compression { get; set; }

		/// <summary>
		/// Makes the web addresses in the text of the document links that open them.
		/// </summary>
		public bool IsURL { get; set; }

		/// <summary>
		/// Font embedding option index of the options dialog: 0 embeds the full fonts, 1 only the
		/// glyphs used, 2 embeds none (PDFsharp embeds the glyphs used then, see PDFDocument).
		/// </summary>
		public int FontEmbedStyle { get; set; }

		/// <summary>
		/// Document information for the values the document's own PDF properties leave empty.
		/// </summary>
		public string Author { get; set; }
		public string Keywords { get; set; }
		public string Subject { get; set; }
		public string Title { get; set; }
		#endregion
	}
}
