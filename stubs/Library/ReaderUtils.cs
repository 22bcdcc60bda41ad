// Stand-in for the outside ReaderUtils library: heartbeats and source rows in MySQL (tables in
// stubs/stubs.sql), and the Flow preferences read over HTTP as plain "Name=Value" lines.
using System;
using System.Collections.Generic;
using System.Data;
using System.Net;
using BLSoft;
using MySql.Data.MySqlClient;

namespace ReaderUtils
{
    public class AgentStatus
    {
        private readonly string m_connectionString;

        public string ModuleName { get; set; }

        /// <summary>
        /// Knows no database: HeartBeat writes nothing.
        /// </summary>
        public AgentStatus()
        {
        }

        public AgentStatus(string server, int port, string database, string userid, string password)
        {
            m_connectionString = string.Format("data source={0};user id={1};password={2};database={3};port={4};CharSet=utf8mb4;SSL Mode=Preferred",
                server, userid, password, database, port);
        }

        /// <summary>
        /// Writes or updates the module's one row in agent_heartbeat.
        /// </summary>
        public void HeartBeat(bool active, string message, int minutes)
        {
            if (m_connectionString == null)
                return;
            try
            {
                using (MySqlConnection conn = new MySqlConnection(m_connectionString))
                using (MySqlCommand cmd = new MySqlCommand(@"INSERT INTO agent_heartbeat (module, active, message, intervalMinutes, beat) VALUES (@module, @active, @message, @minutes, NOW())
                    ON DUPLICATE KEY UPDATE active=@active, message=@message, intervalMinutes=@minutes, beat=NOW()", conn))
                {
                    cmd.Parameters.AddWithValue("@module", ModuleName ?? string.Empty);
                    cmd.Parameters.AddWithValue("@active", active);
                    cmd.Parameters.AddWithValue("@message", message);
                    cmd.Parameters.AddWithValue("@minutes", minutes);
                    conn.Open();
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception x)
            {
                ErrorLog.Log(ErrorLogType.DATABASE, "HeartBeat(): " + x.Message);
            }
        }
    }

    public class SourceTracking
    {
        public enum SourceType
        {
            JSON
        }

        private readonly MySqlConnection m_conn;

        public SourceTracking(MySqlConnection conn)
        {
            m_conn = conn;
        }

        /// <summary>
        /// The ID of the matching row of the sources table, inserted when missing. A closed
        /// connection is opened and closed again.
        /// </summary>
        public int GetSourceId(string name, string secondName, SourceType type, string url)
        {
            bool opened = m_conn.State != ConnectionState.Open;
            if (opened)
                m_conn.Open();
            try
            {
                using (MySqlCommand cmd = new MySqlCommand("SELECT ID FROM sources WHERE name=@name AND secondName=@secondName AND type=@type", m_conn))
                {
                    cmd.Parameters.AddWithValue("@name", name);
                    cmd.Parameters.AddWithValue("@secondName", secondName);
                    cmd.Parameters.AddWithValue("@type", type.ToString());
                    cmd.Parameters.AddWithValue("@url", url);
                    object id = cmd.ExecuteScalar();
                    if (id != null)
                        return Convert.ToInt32(id);
                    cmd.CommandText = "INSERT INTO sources (name, secondName, type, url) VALUES (@name, @secondName, @type, @url)";
                    cmd.ExecuteNonQuery();
                    return (int)cmd.LastInsertedId;
                }
            }
            finally
            {
                if (opened)
                    m_conn.Close();
            }
        }
    }

    public class FlowPreferenceItem
    {
        public string Name;
        public string Value;
    }

    public class FlowConnect
    {
        /// <summary>
        /// The file under the Flow URL that holds the preferences.
        /// </summary>
        private const string PREFERENCES_PATH = "preferences.txt";

        private readonly string m_url;

        public FlowConnect(string url)
        {
            m_url = url.Contains("://") ? url : "http://" + url;
        }

        /// <summary>
        /// Empty when the server can't be reached.
        /// </summary>
        public ICollection<FlowPreferenceItem> GetPreferences()
        {
            List<FlowPreferenceItem> items = new List<FlowPreferenceItem>();
            try
            {
                using (WebClient client = new WebClient())
                {
                    string text = client.DownloadString(m_url.TrimEnd('/') + "/" + PREFERENCES_PATH);
                    foreach (string line in text.Split('\n'))
                    {
                        int eq = line.IndexOf('=');
                        if (eq > 0)
                            items.Add(new FlowPreferenceItem { Name = line.Substring(0, eq).Trim(), Value = line.Substring(eq + 1).Trim() });
                    }
                }
            }
            catch (Exception x)
            {
                ErrorLog.Log(ErrorLogType.ERROR, "FlowConnect.GetPreferences(): " + x.Message);
            }
            return items;
        }
    }

    public static class FlowPreferences
    {
        public static string GetValue(this ICollection<FlowPreferenceItem> items, string name)
        {
            foreach (FlowPreferenceItem item in items)
            {
                if (item.Name == name)
                    return item.Value;
            }
            return string.Empty;
        }
    }
}
