/*
 * Reads and writes key=value entries by section in a plain text file, taking the same arguments as
 * the Win32 profile calls. Both reading and writing locate entries through FindKey. Every write
 * rewrites the whole file, and the file is read and written with Encoding.Default.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace PMProcessCommLib
{
    /// <summary>
    /// The INI-style settings file shared by host and worker, read and written in managed code with
    /// the same calls as the Win32 profile functions, so it works off Windows as well.
    /// </summary>
    public class Common
    {

        /// <summary>
        /// The value is everything after the first '=' on the matching line, trimmed. When the file
        /// or key is missing, it returns lpDefault, or an empty string if lpDefault is null. The
        /// return value is the number of characters copied.
        /// </summary>
        public static UInt32 GetPrivateProfileString(string lpAppName,
                                                            string lpKeyName,
                                                            string lpDefault,
                                                            StringBuilder lpReturnedString,
                                                            int nSize,
                                                            string lpFileName)
        {
            string sValue = lpDefault ?? "";
            if (File.Exists(lpFileName))
            {
                string[] lines = File.ReadAllLines(lpFileName, Encoding.Default);
                int i = FindKey(lines, lpAppName, lpKeyName, out _);
                if (i >= 0)
                    sValue = lines[i].Substring(lines[i].IndexOf('=') + 1).Trim();
            }
            // Leaves room for a terminator as the Win32 call does: with nSize 100 a 150-character
            // value is cut to 99 characters, and with nSize 0 the result is empty thanks to
            // Math.Max.
            if (sValue.Length > nSize - 1)
                sValue = sValue.Substring(0, Math.Max(nSize - 1, 0));
            lpReturnedString.Clear().Append(sValue);
            return (UInt32)sValue.Length;
        }

        /// <summary>
        /// Replaces the key's line if present. Otherwise it inserts after the section's last entry,
        /// or appends a new header and line at the end. For example, with lines "[ProcessInfo]",
        /// "HWND=5", "" and "[Other]", a new key goes in at index 2, before the blank line. Any
        /// exception returns false.
        /// </summary>
        public static bool WritePrivateProfileString(string lpAppName, string lpKeyName, string lpString, string lpFileName)
        {
            try
            {
                List<string> lines = new List<string>(File.Exists(lpFileName) ? File.ReadAllLines(lpFileName, Encoding.Default) : new string[0]);
                int iSectionEnd;
                int i = FindKey(lines.ToArray(), lpAppName, lpKeyName, out iSectionEnd);
                string sLine = lpKeyName + "=" + lpString;
                if (i >= 0)
                    lines[i] = sLine;
                else if (iSectionEnd >= 0)
                    lines.Insert(iSectionEnd, sLine);
                else
                    lines.AddRange(new string[] { "[" + lpAppName + "]", sLine });
                File.WriteAllLines(lpFileName, lines, Encoding.Default);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Line index of the key in the section, or -1; iSectionEnd is the index after the section's
        /// last entry, or -1 when the section is missing. Names match without regard to case.
        /// </summary>
        private static int FindKey(string[] lines, string sSection, string sKey, out int iSectionEnd)
        {
            iSectionEnd = -1;
            bool bInSection = false;
            for (int i = 0; i < lines.Length; i++)
            {
                string sLine = lines[i].Trim();
                if (sLine.StartsWith("[") && sLine.EndsWith("]"))
                {
                    bInSection = string.Equals(sLine.Substring(1, sLine.Length - 2).Trim(), sSection, StringComparison.OrdinalIgnoreCase);
                    if (bInSection)
                        iSectionEnd = i + 1;
                    continue;
                }
                // Blank lines do not move iSectionEnd, so inserted keys follow the last entry and
                // not trailing blank lines.
                if (!bInSection || sLine.Length == 0)
                    continue;
                iSectionEnd = i + 1;
                int iEq = sLine.IndexOf('=');
                // iEq > 0 skips lines starting with '='; lines with no '=' still extend the
                // section but never match.
                if (iEq > 0 && string.Equals(sLine.Substring(0, iEq).Trim(), sKey, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }
    }
}
