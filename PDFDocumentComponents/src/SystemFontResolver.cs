using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using PdfSharp.Fonts;

namespace PDFDocumentComponents
{
	/// <summary>
	/// Finds fonts for PDF output among the TrueType fonts of this machine: the system and user
	/// font folders are read once and every TrueType-outline file is indexed by its family name
	/// and style. A family that is not installed takes the family GDI+ draws it with, else an
	/// installed family of its kind (monospaced or serif by the name, else sans serif), else a sans
	/// serif one, else any installed family.
	/// </summary>
	public class SystemFontResolver : IFontResolver
	{
		#region Variables
		private static readonly Regex s_monospaced = new Regex("courier|mono|consol", RegexOptions.IgnoreCase);
		private static readonly Regex s_serif = new Regex("^(?!.*sans).*(times|roman|serif|georgia|garamond|bookman|palatino|century)", RegexOptions.IgnoreCase);
		private static readonly string[] s_monospacedFamilies = { "Courier New", "Liberation Mono", "DejaVu Sans Mono" };
		private static readonly string[] s_serifFamilies = { "Times New Roman", "Liberation Serif", "DejaVu Serif" };
		private static readonly string[] s_sansSerifFamilies = { "Arial", "Liberation Sans", "DejaVu Sans" };

		/// <summary>
		/// File name by "family|style", style 0 regular, 1 bold, 2 italic, 3 bold italic.
		/// </summary>
		private Dictionary<string, string> m_faces = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		private List<string> m_families = new List<string>();
		#endregion

		#region Constructors
		public SystemFontResolver()
		{
			string home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
			string[] folders = { Environment.GetFolderPath(Environment.SpecialFolder.Fonts),
				"/usr/share/fonts", "/usr/local/share/fonts", Path.Combine(home, ".fonts"),
				Path.Combine(home, ".local/share/fonts") };
			foreach (string folder in folders)
			{
				if (!String.IsNullOrEmpty(folder) && Directory.Exists(folder))
				{
					foreach (string file in Directory.GetFiles(folder, "*.*", SearchOption.AllDirectories))
					{
						addFace(file);
					}
				}
			}
		}
		#endregion

		#region IFontResolver Members
		public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
		{
			string family = findFamily(familyName);
			if (family == null)
			{
				return null;
			}
			int style = (bold ? 1 : 0) | (italic ? 2 : 0);
			string file;
			if (m_faces.TryGetValue(family + "|" + style, out file))
			{
				return new FontResolverInfo(file);
			}
			// A style the family lacks is simulated from the nearest face it has.
			for (int other = 0; other < 4; other++)
			{
				if ((other & style) == other && m_faces.TryGetValue(family + "|" + other, out file))
				{
					return new FontResolverInfo(file, bold && (other & 1) == 0, italic && (other & 2) == 0);
				}
			}
			return null;
		}

		public byte[] GetFont(string faceName)
		{
			return File.ReadAllBytes(faceName);
		}
		#endregion

		#region Private methods
		private string findFamily(string familyName)
		{
			if (m_families.Count == 0)
			{
				return null;
			}
			string name = m_families.Find(f => String.Equals(f, familyName, StringComparison.OrdinalIgnoreCase));
			if (name != null)
			{
				return name;
			}
			string kindName = familyName;
			try
			{
				using (System.Drawing.FontFamily gdiFamily = new System.Drawing.FontFamily(familyName))
				{
					name = m_families.Find(f => String.Equals(f, gdiFamily.Name, StringComparison.OrdinalIgnoreCase));
					kindName += " " + gdiFamily.Name;
				}
			}
			catch (ArgumentException)
			{
				// Not installed for GDI+ either.
			}
			string[] fallbacks = s_monospaced.IsMatch(kindName) ? s_monospacedFamilies
				: (s_serif.IsMatch(kindName) ? s_serifFamilies : s_sansSerifFamilies);
			foreach (string fallback in fallbacks.Concat(s_sansSerifFamilies))
			{
				name = name ?? m_families.Find(f => String.Equals(f, fallback, StringComparison.OrdinalIgnoreCase));
			}
			return name ?? m_families[0];
		}

		/// <summary>
		/// Indexes a font file with TrueType outlines by the family name (name ID 1) of its name
		/// table and the bold and italic bits of its head table; other files are skipped.
		/// </summary>
		private void addFace(string file)
		{
			try
			{
				byte[] data;
				using (FileStream stream = File.OpenRead(file))
				{
					data = new byte[Math.Min(stream.Length, 4096)];
					stream.Read(data, 0, data.Length);
					uint version = readUInt32(data, 0);
					if (version != 0x00010000 && version != 0x74727565)
					{
						return;
					}
					data = new byte[stream.Length];
					stream.Position = 0;
					stream.Read(data, 0, data.Length);
				}
				int nameTable = -1;
				int headTable = -1;
				int tables = readUInt16(data, 4);
				for (int i = 0; i < tables; i++)
				{
					int record = 12 + 16 * i;
					string tag = Encoding.ASCII.GetString(data, record, 4);
					int offset = (int)readUInt32(data, record + 8);
					if (tag == "name")
					{
						nameTable = offset;
					}
					else if (tag == "head")
					{
						headTable = offset;
					}
				}
				if (nameTable < 0 || headTable < 0)
				{
					return;
				}
				string family = null;
				int count = readUInt16(data, nameTable + 2);
				int strings = nameTable + readUInt16(data, nameTable + 4);
				for (int i = 0; i < count && family == null; i++)
				{
					int record = nameTable + 6 + 12 * i;
					int platform = readUInt16(data, record);
					if (readUInt16(data, record + 6) == 1 && (platform == 3 || platform == 1))
					{
						int length = readUInt16(data, record + 8);
						int start = strings + readUInt16(data, record + 10);
						family = (platform == 3) ? Encoding.BigEndianUnicode.GetString(data, start, length)
							: Encoding.ASCII.GetString(data, start, length);
					}
				}
				if (String.IsNullOrEmpty(family))
				{
					return;
				}
				int style = readUInt16(data, headTable + 44) & 3;
				string key = family + "|" + style;
				if (!m_faces.ContainsKey(key))
				{
					m_faces.Add(key, file);
				}
				if (!m_families.Exists(f => String.Equals(f, family, StringComparison.OrdinalIgnoreCase)))
				{
					m_families.Add(family);
				}
			}
			catch (Exception)
			{
				// An unreadable or damaged font file is left out.
			}
		}

		private static int readUInt16(byte[] data, int offset)
		{
			return (data[offset] << 8) | data[offset + 1];
		}

		private static uint readUInt32(byte[] data, int offset)
		{
			return ((uint)readUInt16(data, offset) << 16) | (uint)readUInt16(data, offset + 2);
		}
		#endregion
	}
}
