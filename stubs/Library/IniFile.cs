// Stand-in for the outside BLSoft library (IniFile): plain INI text, "[Section]" headers and
// "Key=Value" lines.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace BLSoft
{
    public class IniFile
    {
        private readonly string m_path;

        public IniFile(string path)
        {
            m_path = path;
        }

        public string ReadValue(string section, string key, string defaultValue)
        {
            string value = Find(section, key);
            return value ?? defaultValue;
        }

        public int ReadValue(string section, string key, int defaultValue)
        {
            int value;
            return int.TryParse(Find(section, key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public bool ReadValue(string section, string key, bool defaultValue)
        {
            bool value;
            return bool.TryParse(Find(section, key), out value) ? value : defaultValue;
        }

        public DateTime ReadValue(string section, string key, DateTime defaultValue)
        {
            DateTime value;
            return DateTime.TryParse(Find(section, key), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out value) ? value : defaultValue;
        }

        public void WriteValue(string section, string key, string value)
        {
            List<string> lines = File.Exists(m_path) ? new List<string>(File.ReadAllLines(m_path)) : new List<string>();
            int sectionLine = lines.FindIndex(l => l.Trim() == "[" + section + "]");
            if (sectionLine < 0)
            {
                lines.Add("[" + section + "]");
                lines.Add(key + "=" + value);
            }
            else
            {
                int insertAt = sectionLine + 1;
                for (int i = sectionLine + 1; i < lines.Count && !lines[i].Trim().StartsWith("["); i++)
                {
                    if (KeyOf(lines[i]) == key)
                    {
                        lines[i] = key + "=" + value;
                        File.WriteAllLines(m_path, lines);
                        return;
                    }
                    if (lines[i].Trim().Length > 0)
                        insertAt = i + 1;
                }
                lines.Insert(insertAt, key + "=" + value);
            }
            File.WriteAllLines(m_path, lines);
        }

        public void WriteValue(string section, string key, int value)
        {
            WriteValue(section, key, value.ToString(CultureInfo.InvariantCulture));
        }

        public void WriteValue(string section, string key, bool value)
        {
            WriteValue(section, key, value.ToString());
        }

        public void WriteValue(string section, string key, DateTime value)
        {
            WriteValue(section, key, value.ToString("o", CultureInfo.InvariantCulture));
        }

        private static string KeyOf(string line)
        {
            int eq = line.IndexOf('=');
            return eq < 0 ? null : line.Substring(0, eq).Trim();
        }

        /// <summary>
        /// The value of the key in the section, or null when either is missing.
        /// </summary>
        private string Find(string section, string key)
        {
            if (!File.Exists(m_path))
                return null;
            bool inSection = false;
            foreach (string line in File.ReadAllLines(m_path))
            {
                string trimmed = line.Trim();
                if (trimmed.StartsWith("["))
                    inSection = trimmed == "[" + section + "]";
                else if (inSection && KeyOf(line) == key)
                    return line.Substring(line.IndexOf('=') + 1);
            }
            return null;
        }
    }
}
