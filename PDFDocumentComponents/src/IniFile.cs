using System;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;

namespace PDFDocumentComponents
{
	/// <summary>
	/// Чтение и запись в ini файл.
	/// </summary>
	public class IniFile
	{
		public string m_iniFileName;

		[DllImport("kernel32")]
		private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

		[DllImport("kernel32")]
		private static extern int GetPrivateProfileString(string section, string key, string def,
										StringBuilder retVal, int size, string filePath);

		/// <summary>
		/// INIFile Constructor.
		/// </summary>
		/// <PARAM name="INIPath"></PARAM>
		public IniFile(string sIniFileName)
		{
			SetFileName(sIniFileName);
		}

		public bool SetFileName(string sIniFileName)
		{
			m_iniFileName = sIniFileName;

			if (m_iniFileName != string.Empty)
			{
				m_iniFileName = m_iniFileName.Replace("\"", "");

				if (System.IO.File.Exists(m_iniFileName))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Write Data to the INI File
		/// </summary>
		/// <PARAM name="Section"></PARAM>
		/// Section name
		/// <PARAM name="Key"></PARAM>
		/// Key Name
		/// <PARAM name="Value"></PARAM>
		/// Value Name
		public void IniWriteValue(string Section, string Key, string Value)
		{
			try
			{
				WritePrivateProfileString(Section, Key, Value, this.m_iniFileName);
			}
			catch (DllNotFoundException)
			{
				// No kernel32 (Mono on Linux): the managed stand-in writes the file.
				Kernel32.PrivateProfile.WritePrivateProfileString(Section, Key, Value, this.m_iniFileName);
			}
		}

		/// <summary>
		/// Read Data Value From the Ini File
		/// </summary>
		/// <PARAM name="Section"></PARAM>
		/// <PARAM name="Key"></PARAM>
		/// <PARAM name="Path"></PARAM>
		/// <returns></returns>
		public string IniReadValue(string Section, string Key, string Default)
		{
			StringBuilder temp = new StringBuilder(1024);
			int i;
			try
			{
				i = GetPrivateProfileString(Section, Key, "", temp, 1024, this.m_iniFileName);
			}
			catch (DllNotFoundException)
			{
				// No kernel32 (Mono on Linux): the managed stand-in reads the file.
				i = Kernel32.PrivateProfile.GetPrivateProfileString(Section, Key, "", temp, 1024, this.m_iniFileName);
			}
			if (temp.Length <= 0)
				return Default;
			else
				return temp.ToString();
		}
	}
}
