using System.Collections.Generic;
using System.Drawing;

namespace PDFDocumentComponents
{
	/// <summary>
	/// Font helpers for the text elements and the font commands.
	/// </summary>
	public static class FontUtilities
	{
		/// <summary>
		/// Returns the font measured in page pixels (DocumentBase.Resolution dots per inch).
		/// A font already in pixels is returned as it is.
		/// </summary>
		public static Font GetFontInPixel(Font font)
		{
			if (font.Unit == GraphicsUnit.Pixel)
			{
				return font;
			}
			float size = font.SizeInPoints * DocumentBase.Resolution / 72f;
			return new Font(font.FontFamily, size, font.Style, GraphicsUnit.Pixel, font.GdiCharSet, font.GdiVerticalFont);
		}

		/// <summary>
		/// Maps a GDI character set to its Windows code page. ANSI and default give 0, which the
		/// text conversion treats as a Latin-1 widening.
		/// </summary>
		public static int GetCodePage(byte charset)
		{
			switch (charset)
			{
				case 2: return 42;		// SYMBOL_CHARSET
				case 77: return 10000;	// MAC_CHARSET
				case 128: return 932;	// SHIFTJIS_CHARSET
				case 129: return 949;	// HANGUL_CHARSET
				case 130: return 1361;	// JOHAB_CHARSET
				case 134: return 936;	// GB2312_CHARSET
				case 136: return 950;	// CHINESEBIG5_CHARSET
				case 161: return 1253;	// GREEK_CHARSET
				case 162: return 1254;	// TURKISH_CHARSET
				case 163: return 1258;	// VIETNAMESE_CHARSET
				case 177: return 1255;	// HEBREW_CHARSET
				case 178: return 1256;	// ARABIC_CHARSET
				case 186: return 1257;	// BALTIC_CHARSET
				case 204: return 1251;	// RUSSIAN_CHARSET
				case 222: return 874;	// THAI_CHARSET
				case 238: return 1250;	// EASTEUROPE_CHARSET
				case 255: return 437;	// OEM_CHARSET
				default: return 0;		// ANSI_CHARSET, DEFAULT_CHARSET
			}
		}

		/// <summary>
		/// The font's style without the given style bit; callers add the bit back when they
		/// switch it on.
		/// </summary>
		public static FontStyle GetFontStyle(FontStyle style, Font font)
		{
			return font.Style & ~style;
		}

		/// <summary>
		/// A style the family offers, as close as possible to the font's own: its bold and italic
		/// bits are dropped one after the other until the family has the style. Underline and
		/// strikeout are kept.
		/// </summary>
		public static FontStyle GetAppropriateFontStyle(FontFamily fontFamily, Font font)
		{
			FontStyle decoration = font.Style & (FontStyle.Underline | FontStyle.Strikeout);
			FontStyle[] candidates = new FontStyle[]
			{
				font.Style & (FontStyle.Bold | FontStyle.Italic),
				font.Style & FontStyle.Bold,
				font.Style & FontStyle.Italic,
				FontStyle.Regular,
				FontStyle.Bold,
				FontStyle.Italic,
				FontStyle.Bold | FontStyle.Italic
			};
			foreach (FontStyle candidate in candidates)
			{
				if (fontFamily.IsStyleAvailable(candidate | decoration))
				{
					return candidate | decoration;
				}
			}
			return font.Style;
		}

		/// <summary>
		/// The color shared by all entries, or Color.Empty when they differ or the list is empty.
		/// </summary>
		public static Color GetGeneralFontColor(List<Color> colors)
		{
			if (colors.Count == 0)
			{
				return Color.Empty;
			}
			foreach (Color color in colors)
			{
				if (color.ToArgb() != colors[0].ToArgb())
				{
					return Color.Empty;
				}
			}
			return colors[0];
		}

		/// <summary>
		/// The family shared by all fonts, or null when they differ or the list is empty.
		/// </summary>
		public static FontFamily GetGeneralFontFamily(List<Font> fonts)
		{
			if (fonts.Count == 0)
			{
				return null;
			}
			foreach (Font font in fonts)
			{
				if (!font.FontFamily.Name.Equals(fonts[0].FontFamily.Name))
				{
					return null;
				}
			}
			return fonts[0].FontFamily;
		}
	}
}
