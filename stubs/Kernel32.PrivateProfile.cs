// Stand-in for kernel32's GetPrivateProfileString and WritePrivateProfileString, which IniFile
// calls where kernel32 is missing (Mono on Linux). Reads and writes the INI file for real:
// sections and keys match without regard to case, values are trimmed and lose enclosing quotes,
// lines starting with ';' are comments.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Kernel32
{
    public static class PrivateProfile
    {
        /// <summary>
        /// Copies the value of key in section (or def when absent) into retVal, cut to size - 1
        /// characters; returns the number of characters copied.
        /// </summary>
        public static int GetPrivateProfileString(string section, string key, string def,
            StringBuilder retVal, int size, string filePath)
        {
            string value = def ?? string.Empty;
            if (File.Exists(filePath))
            {
                string[] lines = File.ReadAllLines(filePath);
                int index = findKey(lines, section, key);
                if (index >= 0)
                {
                    value = lines[index].Substring(lines[index].IndexOf('=') + 1).Trim();
                    if (value.Length >= 2 && (value[0] == '"' || value[0] == '\'') && value[value.Length - 1] == value[0])
                    {
                        value = value.Substring(1, value.Length - 2);
                    }
                }
            }
            if (value.Length > size - 1)
            {
                value = value.Substring(0, Math.Max(0, size - 1));
            }
            retVal.Length = 0;
            retVal.Append(value);
            return value.Length;
        }

        /// <summary>
        /// Sets key in section to val, adding the section or key when absent; a null val removes
        /// the key, a null key removes the section. Returns nonzero on success.
        /// </summary>
        public static long WritePrivateProfileString(string section, string key, string val, string filePath)
        {
            List<string> lines = new List<string>(File.Exists(filePath) ? File.ReadAllLines(filePath) : new string[0]);
            int start = findSection(lines, section);
            if (key == null)
            {
                if (start >= 0)
                {
                    lines.RemoveRange(start, sectionEnd(lines, start) - start);
                }
            }
            else
            {
                int index = findKey(lines, section, key);
                string line = key + "=" + val;
                if (index >= 0)
                {
                    if (val == null)
                    {
                        lines.RemoveAt(index);
                    }
                    else
                    {
                        lines[index] = line;
                    }
                }
                else if (val != null)
                {
                    if (start < 0)
                    {
                        lines.Add("[" + section + "]");
                        lines.Add(line);
                    }
                    else
                    {
                        lines.Insert(sectionEnd(lines, start), line);
                    }
                }
            }
            File.WriteAllLines(filePath, lines.ToArray());
            return 1;
        }

        /// <summary>Index of the "[section]" line, or -1.</summary>
        private static int findSection(IList<string> lines, string section)
        {
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("[") && line.EndsWith("]") &&
                    string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>Index past the last line of the section that starts at start.</summary>
        private static int sectionEnd(IList<string> lines, int start)
        {
            int end = start + 1;
            while (end < lines.Count && !lines[end].Trim().StartsWith("["))
            {
                end++;
            }
            return end;
        }

        /// <summary>Index of the "key=value" line in section, or -1.</summary>
        private static int findKey(IList<string> lines, string section, string key)
        {
            int start = findSection(lines, section);
            if (start < 0)
            {
                return -1;
            }
            int end = sectionEnd(lines, start);
            for (int i = start + 1; i < end; i++)
            {
                string line = lines[i].Trim();
                int equals = line.IndexOf('=');
                if (equals > 0 && !line.StartsWith(";") &&
                    string.Equals(line.Substring(0, equals).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
