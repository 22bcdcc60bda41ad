/*
 * Copies sports feed data into a MySQL database. Games and odds go to score and score_tag rows;
 * tennis, golf and auto racing go to custom_topic, custom_topic_tag, custom and custom_tag rows.
 * The constructor caches league and team IDs by their datafeedChar for the configured hub, and
 * these caches last for the life of the instance. Each public Update method calls DBInit for a new
 * connection, connects, and loads the current rows and tags into dictionaries. It then writes
 * inserts and changed values in one transaction and disconnects. Errors are logged through
 * ErrorLog and are not thrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Windows.Forms;
using System.Data;
using MySql.Data.MySqlClient;
using BLSoft;
using ReaderUtils;

namespace DBUpdater
{
    // ********************************** DATABASE UPDATER **********************************
    public class DatabaseAccessor
    {
        /// <summary>
        /// Format used for every DateTime this class writes, both inside SQL text and as the value
        /// of date tags. For example, a start at 7:30 pm is written as 19:30:00 after the date
        /// part.
        /// </summary>
        private const string MYSQL_DATETIME_FORMAT = "yyyy-MM-dd HH:mm:ss";
        /// <summary>
        /// DBInit replaces this field on every call, so each public Update method runs on a new
        /// connection. m_dbCommand is bound to that connection and is reused for every ad hoc query
        /// by changing its CommandText.
        /// </summary>
        private MySqlConnection m_dbConn;
        private MySqlCommand m_dbCommand;

        /// <summary>
        /// PrepareCommands or PrepareCommandsOdds builds these commands on whatever m_dbConn is
        /// current at the time. They have to be rebuilt after each DBInit, because they keep a
        /// reference to the connection they were created on. PrepareCommandsOdds does not set
        /// m_dbCommandUpdateGame.
        /// </summary>
        private MySqlCommand m_dbCommandUpdateGame;
        private MySqlCommand m_dbCommandUpdateTag;
        private MySqlCommand m_dbCommandInsertTag;

        /// <summary>
        /// The constructor fills this map from league.datafeedChar, and UpdateGames adds feed
        /// league codes to it. UpdateOdds only reads it, and writes nothing for a league code
        /// missing here.
        /// </summary>
        private Dictionary<String, Int32> m_leagueIDs = new Dictionary<String, Int32>(); // league, leagueID
        /// <summary>
        /// Keyed by league code plus feed team ID, which is the same string UpdateGame stores in
        /// team.datafeedChar. A team added during one run is therefore loaded by the constructor in
        /// the next run.
        /// </summary>
        private Dictionary<String, Int32> m_teamIDs = new Dictionary<String, Int32>(); // team, teamID
        /// <summary>
        /// Source ID returned by SourceTracking for this feed; it stays 0 if that call throws. It
        /// is written as sourceID on new leagues, scores and custom topics, and it filters the
        /// custom_topic lookups.
        /// </summary>
        private Int32 m_dataSourceID;

        /// <summary>
        /// One key/value tag of a score, custom row or topic. The value v is compared as plain text
        /// to decide whether a write is needed, and t is the type column written on insert; this
        /// class uses text, number, boolean and date.
        /// </summary>
        public class DTag
        {
            public Int32 id;
            public String k = String.Empty;
            public String v = String.Empty;
            public String t = "text";

            /// <summary>
            /// Used for tags built from feed data. The id stays 0 because the row either does not
            /// exist yet or is found by key.
            /// </summary>
            public DTag(String k, String v, String t = "text")
            {
                this.k = k;
                this.v = v;
                this.t = t;
            }

            /// <summary>
            /// Used for tags read back from the database. It keeps the tag row's ID so an update
            /// can target that row; t stays text because the type column is not read back.
            /// </summary>
            public DTag(Int32 id, String k, String v)
            {
                this.id = id;
                this.k = k;
                this.v = v;
            }
        }

        /// <summary>
        /// Connects once to get the data source ID and fill both ID caches, then disconnects. A
        /// failure is logged and can leave the caches partly or fully empty. UpdateGames and
        /// UpdateGame then fall back to database lookups, while UpdateOdds skips the league.
        /// </summary>
        public DatabaseAccessor()
        {
            DBInit();

            try
            {
                // Runs right after DBInit, on the connection it has just built, before DBConnect
                // below opens that connection.
                SourceTracking sourceTracking = new SourceTracking(m_dbConn);
                // The feed is registered or looked up under a name, a label, the JSON source type
                // and its homepage, and the returned ID is kept for every insert this instance
                // makes.
                m_dataSourceID = sourceTracking.GetSourceId("Stats", "Stats", SourceTracking.SourceType.JSON, @"https://www.statsperform.com/");
            }
            catch (Exception x)
            {
                ErrorLog.Log(x.Message);
            }

            try
            {
                // Both queries filter by hub. Without Globals.hubID only rows whose league hubID
                // is NULL are read; otherwise only that hub's rows are read. This keeps one hub's
                // codes from mapping to another hub's IDs.
                if (DBConnect())
                {
                    if (!Globals.hubID.HasValue)
                        m_dbCommand.CommandText = @"SELECT ID, datafeedChar FROM league WHERE hubID is NULL AND datafeedChar IS NOT NULL";
                    else
                        m_dbCommand.CommandText = String.Format(@"SELECT ID, datafeedChar FROM league WHERE hubID={0} AND datafeedChar IS NOT NULL", Globals.hubID);
                    // If two leagues share a datafeedChar, the first row read wins and later ones
                    // are skipped, so Add never throws on a duplicate.
                    using (MySqlDataReader reader = m_dbCommand.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var id = reader.GetInt32(0);
                            var code = reader.GetString(1);
                            if (!m_leagueIDs.ContainsKey(code)) m_leagueIDs.Add(code, id);
                        }
                    }
                    // Teams are tied to a hub only through their league, so the query joins league
                    // and filters on the hub there. Duplicate datafeedChar values keep the first
                    // row, as with leagues.
                    if (!Globals.hubID.HasValue)
                        m_dbCommand.CommandText = @"SELECT T.ID, T.datafeedChar FROM team T JOIN league L ON T.leagueID=L.ID WHERE hubID IS NULL AND T.datafeedChar IS NOT NULL";
                    else
                        m_dbCommand.CommandText = String.Format(
                        @"SELECT T.ID, T.datafeedChar FROM team T JOIN league L ON T.leagueID=L.ID WHERE hubID={0} AND T.datafeedChar IS NOT NULL", Globals.hubID);
                    using (MySqlDataReader reader = m_dbCommand.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var id = reader.GetInt32(0);
                            var code = reader.GetString(1);
                            if (!m_teamIDs.ContainsKey(code)) m_teamIDs.Add(code, id);
                        }
                    }
                    // The connection is closed again after loading; each Update method later opens
                    // its own connection through DBInit and DBConnect.
                    DBDisconnect();
                }
            }
            catch (Exception x)
            {
                ErrorLog.Log(ErrorLogType.ERROR, "DatabaseAccessor(): " + x.Message);
            }
        }

        /// <summary>
        /// Builds a new, unopened connection and a plain-text command from the Globals settings. It
        /// is called by the constructor and at the start of each public Update method, so a change
        /// to Globals takes effect at the next call. The connect timeout is 30 seconds, the command
        /// timeout is 60 seconds, and utf8mb4 lets four-byte characters in names reach the database
        /// unchanged.
        /// </summary>
        private void DBInit()
        {
            String connectionString = String.Format("data source={0};user id={1};password={2};database={3};port={4};Connect Timeout=30;Default Command Timeout=60;CharSet=utf8mb4;SSL Mode=Preferred", 
                                                     Globals.MySQLServer, Globals.MySQLUserid, Globals.MySQLPassword, Globals.DatabaseName, Globals.MySQLPort);

            m_dbConn = new MySqlConnection(connectionString);
            m_dbCommand = new MySqlCommand();

            m_dbCommand.CommandType = CommandType.Text;
            m_dbCommand.Connection = m_dbConn;
        }

        /// <summary>
        /// Opens the connection only when it is not already open, so calling it twice is harmless.
        /// On failure it logs and returns false, and every caller then skips all of its work.
        /// </summary>
        private Boolean DBConnect()
        {
            try
            {
                if (m_dbConn.State != ConnectionState.Open)
                    m_dbConn.Open();
            }
            catch (Exception x)
            {
                ErrorLog.Log(ErrorLogType.ERROR, "Error connecting to the database: " + x.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Calls Close whatever the connection state is; if Close throws, it logs and returns
        /// false. None of the callers here check the return value.
        /// </summary>
        private Boolean DBDisconnect()
        {
            try
            {
                m_dbConn.Close();
            }
            catch (Exception x)
            {
                ErrorLog.Log(ErrorLogType.ERROR, "Error disconnecting to the database: " + x.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Creates the three prepared commands that UpdateGame reuses for every game. Each
        /// parameter is added with a placeholder value so it exists before Prepare; callers then
        /// only set Value and execute. The tag update here finds its row by scoreID and key rather
        /// than by tag ID. It must run after DBInit and DBConnect, because the commands are bound
        /// to the current, open m_dbConn.
        /// </summary>
        private void PrepareCommands()
        {
            // update score (game)
            m_dbCommandUpdateGame = new MySqlCommand(@"UPDATE score SET hscore=@hscore, vscore=@vscore, status=@status, gameState=@gameState WHERE ID=@id", m_dbConn);
            m_dbCommandUpdateGame.Parameters.AddWithValue("@hscore", String.Empty);
            m_dbCommandUpdateGame.Parameters.AddWithValue("@vscore", String.Empty);
            m_dbCommandUpdateGame.Parameters.AddWithValue("@status", String.Empty);
            m_dbCommandUpdateGame.Parameters.AddWithValue("@gameState", String.Empty);
            m_dbCommandUpdateGame.Parameters.AddWithValue("@id", 0);
            m_dbCommandUpdateGame.Prepare();

            // update score_tag
            m_dbCommandUpdateTag = new MySqlCommand(@"UPDATE score_tag SET value=@value WHERE scoreID=@id AND `key`=@key", m_dbConn);
            m_dbCommandUpdateTag.Parameters.AddWithValue(@"@key", String.Empty);
            m_dbCommandUpdateTag.Parameters.AddWithValue(@"@value", String.Empty);
            m_dbCommandUpdateTag.Parameters.AddWithValue(@"@id", 0);
            m_dbCommandUpdateTag.Prepare();

            // insert score_tag
            m_dbCommandInsertTag = new MySqlCommand(@"INSERT INTO score_tag (scoreID, `key`, `value`, `type`) VALUES (@id, @key, @value, @type)", m_dbConn);
            m_dbCommandInsertTag.Parameters.AddWithValue(@"@key", String.Empty);
            m_dbCommandInsertTag.Parameters.AddWithValue(@"@value", String.Empty);
            m_dbCommandInsertTag.Parameters.AddWithValue(@"@type", String.Empty);
            m_dbCommandInsertTag.Parameters.AddWithValue(@"@id", 0);
            m_dbCommandInsertTag.Prepare();
        }

        /// <summary>
        /// Odds variant of PrepareCommands. Its tag update targets one score_tag row by that row's
        /// own ID, taken from DTag.id, and it builds no game update command. The insert command is
        /// the same as in PrepareCommands.
        /// </summary>
        private void PrepareCommandsOdds()
        {
            // update score_tag
            m_dbCommandUpdateTag = new MySqlCommand(@"UPDATE score_tag SET value=@value WHERE ID=@id", m_dbConn);
            m_dbCommandUpdateTag.Parameters.AddWithValue(@"@value", String.Empty);
            m_dbCommandUpdateTag.Parameters.AddWithValue(@"@id", 0);
            m_dbCommandUpdateTag.Prepare();

            // insert score_tag
            m_dbCommandInsertTag = new MySqlCommand(@"INSERT INTO score_tag (scoreID, `key`, `value`, `type`) VALUES (@id, @key, @value, @type)", m_dbConn);
            m_dbCommandInsertTag.Parameters.AddWithValue(@"@key", String.Empty);
            m_dbCommandInsertTag.Parameters.AddWithValue(@"@value", String.Empty);
            m_dbCommandInsertTag.Parameters.AddWithValue(@"@type", String.Empty);
            m_dbCommandInsertTag.Parameters.AddWithValue(@"@id", 0);
            m_dbCommandInsertTag.Prepare();
        }

        /// <summary>
        /// Writes the vodds, hodds and total tags, plus both starting pitcher tags when both are
        /// present, for score rows that already exist in the league. It never creates score rows.
        /// The league comes from the first item only, so the list should hold a single league. It
        /// returns without touching the database for an empty list or for a league code not in
        /// m_leagueIDs.
        /// </summary>
        public void UpdateOdds(List<Odds> listOdds)
        {
            if (listOdds.Count == 0)
                return;

            Int32 leagueID = 0;
            String leagueCode = listOdds[0].leagueName;

            // Only the cache is checked here, with no database query. A league becomes known
            // through the constructor or through an earlier UpdateGames call on this instance.
            if (!m_leagueIDs.TryGetValue(leagueCode, out leagueID))
                return;

            // A new connection is built for this run, so PrepareCommandsOdds below must bind its
            // commands after this call.
            DBInit();

            if (DBConnect())
            {
                PrepareCommandsOdds();

                // Only non-manual scores with a datafeedID are loaded, so odds for manual games
                // find no score ID and are skipped.
                Dictionary<long, int> currentScoreIDs = new Dictionary<long, int>();  // key=datafeed_id, value=id (score.ID)
                Dictionary<int, Dictionary<String, DTag>> currentTags = new Dictionary<int, Dictionary<String, DTag>>();  // key=scoreID, value D[key=tag, value=DTag]

                try
                {
                    m_dbCommand.CommandText = String.Format(@"SELECT ID, datafeedID FROM score WHERE leagueID={0} AND datafeedID IS NOT NULL AND manual=0", leagueID);

                    using (MySqlDataReader reader = m_dbCommand.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            Int32 id = reader.GetInt32(0);
                            Int64 datafeedID = reader.GetInt64(1);
                            if (!currentScoreIDs.ContainsKey(datafeedID))
                            {
                                currentScoreIDs.Add(datafeedID, id);  // datafeedID, ID
                                // Each loaded score gets an empty tag map, which the tag query
                                // below uses to decide which rows to keep.
                                currentTags.Add(id, new Dictionary<String, DTag>());
                            }
                        }
                    }

                    // Reads the tags of every score in the league, including manual ones. Rows
                    // whose scoreID has no map are ignored by the check below, and the first value
                    // per key wins.
                    m_dbCommand.CommandText = String.Format(@"SELECT S.ID, TAG.`key`, TAG.`value`, TAG.ID FROM score S JOIN score_tag TAG ON TAG.scoreID=S.ID WHERE S.leagueID={0}", leagueID);

                    using (MySqlDataReader reader = m_dbCommand.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            Int32 scoreID = reader.GetInt32(0); // SCORE ID
                            String k = reader.GetString(1);
                            String v = String.Empty;
                            // A NULL value is read as an empty string, so a NULL stored value and
                            // an empty feed value compare equal and cause no write.
                            if (!reader.IsDBNull(2))
                                v = reader.GetString(2);
                            Int32 id = reader.GetInt32(3); // tag ID

                            if ((currentTags.ContainsKey(scoreID)) && (!currentTags[scoreID].ContainsKey(k)))
                            {
                                DTag t = new DTag(id, k, v);
                                currentTags[scoreID].Add(k, t);
                            }
                        }
                    }
                }
                catch (Exception x)
                {
                    // On a failed load nothing is written. With incomplete maps, tags that already
                    // exist would look missing and be inserted again.
                    ErrorLog.Log(ErrorLogType.ERROR, "UpdateOdds(): " + x.Message);
                    DBDisconnect();
                    return;
                }

                // All writes for the list share this transaction and are committed together. A
                // failing odds item is logged and skipped, and the commit still runs for the rest.
                using (MySqlTransaction transaction = m_dbConn.BeginTransaction())
                {
                    foreach (var o in listOdds)
                    {
                        List<DTag> tags = new List<DTag>();
                        tags.Add(new DTag("vodds", o.vOdds));
                        tags.Add(new DTag("hodds", o.hOdds));
                        tags.Add(new DTag("total", o.total));

                        // Pitcher tags are sent only when both names are non-empty. If either is
                        // empty, neither tag is written and any stored pitcher tags keep their
                        // values.
                        if (o.vStartingPitcher.Length > 0 && o.hStartingPitcher.Length > 0)
                        {
                            tags.Add(new DTag("vStartingPitcher", o.vStartingPitcher));
                            tags.Add(new DTag("hStartingPitcher", o.hStartingPitcher));
                        }

                        try
                        {
                            Int32 scoreID = 0;
                            // An odds item whose datafeedId has no score row is skipped without
                            // creating one.
                            if (currentScoreIDs.TryGetValue(o.datafeedId, out scoreID))
                            {
                                if (currentTags.ContainsKey(scoreID))
                                {
                                    foreach (var t in tags)
                                    {
                                        DTag dTag;
                                        if (currentTags[scoreID].TryGetValue(t.k, out dTag))
                                        {
                                            // For example, if the stored hodds is -110 and the
                                            // feed sends -115, that tag row is updated by its ID;
                                            // equal strings cause no write. A key with no stored
                                            // tag falls to the insert below, under the score ID.
                                            if (dTag.v != t.v)
                                            {
                                                // Update the tag
                                                m_dbCommandUpdateTag.Parameters["@value"].Value = t.v;
                                                m_dbCommandUpdateTag.Parameters["@id"].Value = dTag.id;
                                                m_dbCommandUpdateTag.ExecuteNonQuery();
                                            }
                                        }
                                        else
                                        {
                                            // Insert the new tag
                                            m_dbCommandInsertTag.Parameters["@key"].Value = t.k;
                                            m_dbCommandInsertTag.Parameters["@value"].Value = t.v;
                                            m_dbCommandInsertTag.Parameters["@type"].Value = t.t;
                                            m_dbCommandInsertTag.Parameters["@id"].Value = scoreID;
                                            m_dbCommandInsertTag.ExecuteNonQuery();
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception x)
                        {
                            ErrorLog.Log(ErrorLogType.ERROR, "UpdateOdds(): " + x.Message);
                        }
                    }
                    transaction.Commit();
                }

                // Disposed after each run; the next call builds new commands on its new
                // connection.
                m_dbCommandUpdateTag.Dispose();
                m_dbCommandInsertTag.Dispose();

                DBDisconnect();
            }
        }

        /// <summary>
        /// Snapshot of a score row loaded by UpdateGames. UpdateGame compares its scores, status
        /// and gamestate with the feed to decide whether to run the score update. manual marks rows
        /// that the feed must not overwrite.
        /// </summary>
        class CurrentGame
        {
            public Int32 id;
            public String vscore;
            public String hscore;
            public String status;
            public String gamestate;
            public Boolean manual;

            public CurrentGame()
            {
            }
        }

        /// <summary>
        /// Updates one league's games. It finds or creates the league, loads the existing scores
        /// and tags, then passes each game to UpdateGame in one transaction, except games whose
        /// existing row is manual. The league code and sport come from the first game, so the list
        /// should hold a single league. Any exception that reaches this method is logged and ends
        /// the run.
        /// </summary>
        public void UpdateGames(List<Game> games)
        {
            if (games.Count == 0)
                return;

            Int32 leagueID = 0;
            String leagueCode = games[0].leagueName;

            DBInit();

            if (DBConnect())
            {
                try
                { 
                    // The commands are prepared before the league lookup so they exist for every
                    // UpdateGame call. This needs the connection opened by DBConnect above.
                    PrepareCommands();

                    // See if we have this league yet
                    if (!m_leagueIDs.TryGetValue(leagueCode, out leagueID))
                    {
                        // This league didn't exist in our dictionary, query to see if we have it in the database
                        if (!Globals.hubID.HasValue)
                            m_dbCommand.CommandText = @"SELECT ID FROM league WHERE code='" + MySqlHelper.EscapeString(leagueCode) + @"' AND hubID IS NULL";
                        else
                            m_dbCommand.CommandText = String.Format(
                            @"SELECT ID FROM league WHERE code='{0}' AND hubID={1}", MySqlHelper.EscapeString(leagueCode), Globals.hubID);

                        using (MySqlDataReader reader = m_dbCommand.ExecuteReader())
                        {
                            // Only the first matching row is used. It is cached at once, and the
                            // else branch below then updates that league.
                            if (reader.Read())
                            {
                                leagueID = reader.GetInt32(0);
                                m_leagueIDs.Add(leagueCode, leagueID);
                            }
                        }
                        // This league code isn't registered in the database - add it
                        if (leagueID == 0)
                        {
                            // A new league uses the feed code as its code, name and datafeedChar,
                            // and takes its sport from the first game. LastInsertedId gives the
                            // new ID, which is cached right away.
                            if (!Globals.hubID.HasValue)
                                m_dbCommand.CommandText = String.Format(@"INSERT INTO league (code, name, datafeedChar, sourceID, sport) VALUES ('{0}', '{0}', '{0}', {1}, '{2}')", 
                                                                        MySqlHelper.EscapeString(leagueCode), m_dataSourceID, MySqlHelper.EscapeString(games[0].sport));
                            else
                                m_dbCommand.CommandText = String.Format(@"INSERT INTO league (code, name, datafeedChar, hubID, sourceID, sport) VALUES ('{0}', '{0}', '{0}', {1}, {2}, '{3}')", 
                                                                        MySqlHelper.EscapeString(leagueCode), Globals.hubID, m_dataSourceID, MySqlHelper.EscapeString(games[0].sport));

                            m_dbCommand.ExecuteNonQuery();
                            leagueID = (Int32)m_dbCommand.LastInsertedId;
                            m_leagueIDs.Add(leagueCode, leagueID);
                        }
                        else
                        {
                            // The league already exists - so update it to ensure the sourceID = SourceTracking.SourceType.Default for this source.
                            // This is to ensure consistency in case a feed like Genius starts providing the same league before this one.
                            m_dbCommand.CommandText = $@"UPDATE league SET datafeedChar='{MySqlHelper.EscapeString(leagueCode)}', sourceID={m_dataSourceID} WHERE ID={leagueID}";
                            m_dbCommand.ExecuteNonQuery();
                        }
                    }

                    // Stays 0 only if the insert returned no ID. The finally block still disposes
                    // the commands and disconnects.
                    if (leagueID == 0)
                        return;

                    // currentGameIDs holds every score in the league that has a datafeedID, manual
                    // ones included, so manual games can be recognised and skipped below. When two
                    // rows share a datafeedID, the first one read is kept.
                    Dictionary<long, CurrentGame> currentGameIDs = new Dictionary<long, CurrentGame>();  // key=datafeed_id, value=id (CurrentGame.ID)
                    Dictionary<int, Dictionary<String, DTag>> currentTags = new Dictionary<int, Dictionary<String, DTag>>();  // key=scoreID, value D[key=tag, value=DTag]

                    // Get the current games in the db
                    m_dbCommand.CommandText = $@"SELECT ID, datafeedID, vscore, hscore, status, gamestate, manual FROM score WHERE leagueID={leagueID} AND datafeedID IS NOT NULL";

                    using (MySqlDataReader reader = m_dbCommand.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            Int64 datafeedID = reader.GetInt64(1);
                            CurrentGame c = new CurrentGame();
                            
                            c.id = reader.GetInt32(0);
                            // GetString and GetBoolean throw on NULL, so a NULL score, status or
                            // gamestate fails the whole load. The outer handler catches it and the
                            // run ends before any game is written.
                            c.vscore = reader.GetString(2);
                            c.hscore = reader.GetString(3);
                            c.status = reader.GetString(4);
                            c.gamestate = reader.GetString(5);
                            c.manual = reader.GetBoolean(6);
                            if (!currentGameIDs.ContainsKey(datafeedID))
                            {
                                currentGameIDs.Add(datafeedID, c);
                                currentTags.Add(c.id, new Dictionary<String, DTag>());
                            }
                        }
                    }

                    // Now get the current game tags
                    if (currentGameIDs.Count > 0)
                    {
                        // A second tag with the same key for one score makes Add throw here. The
                        // empty catch drops that row, so the first value read stays in the map.
                        m_dbCommand.CommandText = $@"SELECT S.ID, TAG.`key`, TAG.`value`, TAG.ID FROM score S JOIN score_tag TAG ON TAG.scoreID=S.ID WHERE S.leagueID={leagueID}";
                        using (MySqlDataReader reader = m_dbCommand.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                try
                                {
                                    Int32 scoreID = reader.GetInt32(0); // SCORE ID
                                    String k = reader.GetString(1);
                                    String v = String.Empty;
                                    if (!reader.IsDBNull(2))
                                        v = reader.GetString(2);
                                    Int32 id = reader.GetInt32(3); // tag ID

                                    if (currentTags.ContainsKey(scoreID))
                                    {
                                        DTag t = new DTag(id, k, v);
                                        currentTags[scoreID].Add(k, t);
                                    }
                                }
                                catch { }
                            }
                        }
                    }

                    // Do the updating/insertion as all prep is done
                    using (MySqlTransaction transaction = m_dbConn.BeginTransaction())
                    {
                        foreach (var g in games)
                        {
                            // can't update manual games
                            CurrentGame currentGame;
                            // A game goes to UpdateGame when it has no score row yet or its row is
                            // not manual. Existing manual rows are left alone, including their
                            // scores and tags.
                            if (!currentGameIDs.TryGetValue(g.datafeedId, out currentGame) || !currentGame.manual)
                            {
                                UpdateGame(g, leagueID, currentGameIDs, currentTags);
                            }
                        }
                        // Commit runs only if no exception escaped. UpdateGame catches its own
                        // errors, so one bad game does not roll back the others.
                        transaction.Commit();
                    }
                }
                catch (Exception x)
                {
                    ErrorLog.Log(ErrorLogType.ERROR, $"UpdateGames(): {x.Message}");
                }
                finally
                {
                    // Also after a failure or the early return, so the next DBInit finds no
                    // connection left open.
                    m_dbCommandUpdateGame?.Dispose();
                    m_dbCommandUpdateTag?.Dispose();
                    m_dbCommandInsertTag?.Dispose();
                    DBDisconnect();
                }
            }
        }

        /// <summary>
        /// Writes one game. It finds or creates both teams, builds the sport-specific tag list,
        /// then either updates the existing score row and its changed tags or inserts a new score
        /// with all its tags. It relies on the prepared commands from PrepareCommands and on the
        /// two maps loaded by UpdateGames. New teams are added to m_teamIDs, but inserted scores
        /// are not added to currentGameIDs. Errors are logged and end only this game.
        /// </summary>
        private void UpdateGame(Game game, Int32 leagueID, Dictionary<long, CurrentGame> currentGameIDs, Dictionary<int, Dictionary<String, DTag>> currentTags)
        {
            // An empty league name or a negative team ID skips the game before any query runs.
            if (game.leagueName.Length == 0 || game.vTeamID < 0 || game.hTeamID < 0)
                return;

            // If this game is already final and we haven't seen it in a while then ignore it [ID: 2230]
            try
            {
                // Final or Cancelled games that started before yesterday are never written,
                // neither inserted nor updated.
                if (game.state == "Final" || game.state == "Cancelled")
                {
                    // For example, if today is Tuesday, yesterdayDate is Monday; a final game that
                    // started Sunday is skipped, while one that started Monday evening is still
                    // written.
                    DateTime gameDate = game.gamestart;
                    DateTime yesterdayDate = DateTime.Today.AddDays(-1);
                    if (gameDate.Date < yesterdayDate.Date)
                        return;
                }
            }
            catch { return; }

            try
            {
                // Update team records (vteam)
                var strKey = $"{game.leagueName}{game.vTeamID}"; // if a league's teamID isn't a unique key, we need to combine it with the leagueCode (eg "38")

                // The cache key joins the league code and the feed team ID; for example, league
                // NHL and team 38 give NHL38. UpdateGame also writes this string to the team's
                // datafeedChar.
                Int32 vTeamID = 0;
                if (m_teamIDs.ContainsKey(strKey))
                {
                    vTeamID = m_teamIDs[strKey];
                }
                else
                {
                    // See if this team code and league exists already
                    m_dbCommand.CommandText = $@"SELECT ID FROM team WHERE code='{MySqlHelper.EscapeString(game.vTeam)}' AND leagueID={leagueID}";
                    // On a cache miss the team is found by its code within this league and then
                    // cached under strKey. The update branch below stores strKey as its
                    // datafeedChar so the constructor finds it next time.
                    using (MySqlDataReader reader = m_dbCommand.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            vTeamID = reader.GetInt32(0);
                            m_teamIDs.Add(strKey, vTeamID);
                        }
                    }

                    // No team with this code in this league exists - add it
                    if (vTeamID == 0)
                    {
                        // Nickname and city fill in for each other when only one is given, so name
                        // and location are empty only if the feed sends neither.
                        if (game.vNickname.Length == 0 && game.vCity.Length > 0)
                            game.vNickname = game.vCity;
                        if (game.vNickname.Length > 0 && game.vCity.Length == 0)
                            game.vCity = game.vNickname;

                        // Add the team
                        m_dbCommand.CommandText = $@"INSERT INTO team (code, name, location, datafeedChar, leagueID) VALUES ('{MySqlHelper.EscapeString(game.vTeam)}', '{MySqlHelper.EscapeString(game.vNickname)}', '{MySqlHelper.EscapeString(game.vCity)}', '{MySqlHelper.EscapeString(strKey)}', {leagueID})";
                        m_dbCommand.ExecuteNonQuery();
                        // The new team's ID is taken from the insert just run and is cached under
                        // strKey, so later games with this team make no queries.
                        vTeamID = (Int32)m_dbCommand.LastInsertedId;

                        // add the team to our local list with the real teamID from the database
                        m_teamIDs.Add(strKey, vTeamID);
                    }
                    else
                    {
                        // Update the team, so the datafeedChar is valid now
                        m_dbCommand.CommandText = $@"UPDATE team SET datafeedChar='{MySqlHelper.EscapeString(strKey)}' WHERE ID={vTeamID}";
                        m_dbCommand.ExecuteNonQuery();
                    }
                }

                // Update team records (hteam)
                strKey = $"{game.leagueName}{game.hTeamID}"; // if a league's teamID isn't a unique key, we need to combine it with the leagueCode (eg "38")

                // Same steps as for the visiting team, using the home team's code, nickname, city
                // and its own strKey.
                Int32 hTeamID = 0;
                if (m_teamIDs.ContainsKey(strKey))
                {
                    hTeamID = m_teamIDs[strKey];
                }
                else
                {
                    // See if this team code and league exists already
                    m_dbCommand.CommandText = $"SELECT ID FROM team WHERE code='{MySqlHelper.EscapeString(game.hTeam)}' AND leagueID={leagueID}";
                    using (MySqlDataReader reader = m_dbCommand.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            hTeamID = reader.GetInt32(0);
                            m_teamIDs.Add(strKey, hTeamID);
                        }
                    }

                    // No team with this code in this league exists - add it
                    if (hTeamID == 0)
                    {
                        if (game.hNickname.Length == 0 && game.hCity.Length > 0)
                            game.hNickname = game.hCity;
                        if (game.hNickname.Length > 0 && game.hCity.Length == 0)
                            game.hCity = game.hNickname;

                        // Add the team
                        m_dbCommand.CommandText = $@"INSERT INTO team (code, name, location, datafeedChar, leagueID) VALUES ('{MySqlHelper.EscapeString(game.hTeam)}', '{MySqlHelper.EscapeString(game.hNickname)}', '{MySqlHelper.EscapeString(game.hCity)}', '{MySqlHelper.EscapeString(strKey)}', {leagueID})";
                        m_dbCommand.ExecuteNonQuery();
                        hTeamID = (Int32)m_dbCommand.LastInsertedId;

                        // add the team to our local list with the real teamID from the database
                        m_teamIDs.Add(strKey, hTeamID);
                    }
                    else
                    {
                        // Update the team, so the datafeedChar is valid now
                        m_dbCommand.CommandText = $@"UPDATE team SET datafeedChar='{MySqlHelper.EscapeString(strKey)}' WHERE ID={hTeamID}";
                        m_dbCommand.ExecuteNonQuery();
                    }
                }

                // We now have leagueID, vTeamID and hTeamID - We can begin setting up the score record
                List<DTag> tags = new List<DTag>();
                // gamestartPT is the start moved back 3 hours and stored as a date tag; for
                // example, 19:30 becomes 16:30. The unshifted start goes into the score row
                // itself.
                tags.Add(new DTag("gamestartPT", game.gamestart.AddHours(-3.0).ToString(MYSQL_DATETIME_FORMAT), "date"));
                tags.Add(new DTag("statusShort", game.statusShort));

                // common to all
                tags.Add(new DTag("vrecord", game.vRecord));
                tags.Add(new DTag("hrecord", game.hRecord));

                // A sport not listed here gets only the four common tags. The sport string must
                // match one of these lower-case names exactly.
                switch (game.sport)
                {
                    case "hockey":
                        tags.Add(new DTag("vshots", game.vshots.ToString(), "number"));
                        tags.Add(new DTag("hshots", game.hshots.ToString(), "number"));
                        tags.Add(new DTag("period", game.period));
                        tags.Add(new DTag("clock", game.gameclock));
                        tags.Add(new DTag("vpowerplay", game.vpowerplay));
                        tags.Add(new DTag("hpowerplay", game.hpowerplay));
                        break;
                    case "football":
                        // Rankings are added only for the CFB league code; other football leagues
                        // get no vrank or hrank.
                        if (game.leagueName == "CFB") // add rankings
                        {
                            tags.Add(new DTag("vrank", game.vRank));
                            tags.Add(new DTag("hrank", game.hRank));
                        }

                        // football specific
                        tags.Add(new DTag("vpossession", game.vPossession.ToString(), "boolean"));
                        tags.Add(new DTag("yardsfromgoal", game.yardsFromGoal.ToString(), "number"));
                        tags.Add(new DTag("down", game.down));
                        tags.Add(new DTag("period", game.period));
                        tags.Add(new DTag("clock", game.gameclock));
                        break;
                    case "soccer":
                        tags.Add(new DTag("vshots", game.vshots.ToString(), "number"));
                        tags.Add(new DTag("hshots", game.hshots.ToString(), "number"));
                        break;
                    case "basketball":
                        {
                            if (game.leagueName == "CBK") // add rankings
                            {
                                tags.Add(new DTag("vrank", game.vRank));
                                tags.Add(new DTag("hrank", game.hRank));
                            }

                            tags.Add(new DTag("period", game.period));
                            tags.Add(new DTag("clock", game.gameclock));
                        }
                        break;
                    case "baseball":
                        {
                            // Baseball sends both doubleheader flags, the three base runners, the
                            // count and the current batter's name, along with hits and errors for
                            // each side.
                            tags.Add(new DTag("doubleheadergame1", game.doubleHeaderGame1.ToString(), "boolean"));
                            tags.Add(new DTag("doubleheadergame2", game.doubleHeaderGame2.ToString(), "boolean"));
                            tags.Add(new DTag("runnerat1st", game.runnerAt1st.ToString(), "boolean"));
                            tags.Add(new DTag("runnerat2nd", game.runnerAt2nd.ToString(), "boolean"));
                            tags.Add(new DTag("runnerat3rd", game.runnerAt3rd.ToString(), "boolean"));
                            tags.Add(new DTag("outs", game.outs.ToString(), "number"));
                            tags.Add(new DTag("balls", game.balls.ToString(), "number"));
                            tags.Add(new DTag("strikes", game.strikes.ToString(), "number"));
                            tags.Add(new DTag("currentbatterfname", game.currentBatterFirstname));
                            tags.Add(new DTag("currentbatterlname", game.currentBatterLastname));
                            tags.Add(new DTag("vhits", game.vHits.ToString(), "number"));
                            tags.Add(new DTag("hhits", game.hHits.ToString(), "number"));
                            tags.Add(new DTag("verrors", game.vErrors.ToString(), "number"));
                            tags.Add(new DTag("herrors", game.hErrors.ToString(), "number"));
                            break;
                        }
                }

                // See if this game actually exists already (we'll have a row in score with this datafeedID)
                var id = 0;

                // An existing score is found by the feed datafeedId in the map UpdateGames loaded
                // before the transaction started.
                CurrentGame currentGame = null;
                if (currentGameIDs.TryGetValue(game.datafeedId, out currentGame))
                {
                    id = currentGame.id;

                    // already exists - update
                    if (currentGame.vscore != game.vScore || currentGame.hscore != game.hScore || currentGame.status != game.status || currentGame.gamestate != game.state)
                    {
                        // The score row is written only when vscore, hscore, status or gamestate
                        // differs from the stored text. The tags are checked below in either case.
                        Globals.Form.UpdateStatus($"Game Updated: UPDATE score SET hscore='{game.hScore}', vscore='{game.vScore}', status='{game.status}', gameState='{game.state}' WHERE ID={id}");

                        m_dbCommandUpdateGame.Parameters["@hscore"].Value = game.hScore;
                        m_dbCommandUpdateGame.Parameters["@vscore"].Value = game.vScore;
                        m_dbCommandUpdateGame.Parameters["@status"].Value = game.status;
                        m_dbCommandUpdateGame.Parameters["@gameState"].Value = game.state;
                        m_dbCommandUpdateGame.Parameters["@id"].Value = id;
                        m_dbCommandUpdateGame.ExecuteNonQuery();
                    }

                    foreach (var tag in tags)
                    {
                        // skip these two for now (not intended to change during the game)
                        if (tag.k == "vrecord" || tag.k == "hrecord")
                            continue;

                        // Only tags already stored for this score are updated, so a tag key that
                        // is new for an existing game is not inserted. The prepared command finds
                        // its row by scoreID and key, so the cached DTag.id is not needed here.
                        if (currentTags.ContainsKey(id) && currentTags[id].ContainsKey(tag.k) && currentTags[id][tag.k].v != tag.v)
                        {
                            try
                            {
                                m_dbCommandUpdateTag.Parameters["@key"].Value = tag.k;
                                m_dbCommandUpdateTag.Parameters["@value"].Value = tag.v;
                                m_dbCommandUpdateTag.Parameters["@id"].Value = id;
                                m_dbCommandUpdateTag.ExecuteNonQuery();
                            }
                            catch (Exception x)
                            {
                                ErrorLog.Log(ErrorLogType.ERROR, "UpdateGame(): " + x.Message);
                            }
                        }
                    }
				}
                else
                {
                    // expires is the day after gamestart at the hour and minute of
                    // Globals.expiryTime. For example, a 19:30 start with an expiry of 04:00 gives
                    // 04:00 on the next day. AddDays also carries across month and year ends.
                    var expiresTime = new DateTime(game.gamestart.AddDays(1).Year, game.gamestart.AddDays(1).Month, game.gamestart.AddDays(1).Day, Globals.expiryTime.Hour, Globals.expiryTime.Minute, 0);

                    // doesn't exist - create it
                    if (Globals.onairTimeEnabled)
                    {
                        DateTime onairTime;

						// Globals.onairTime applies to all non-soccer games and to MLS and CHLG
						// soccer; other soccer leagues use onairTime2. Either time is placed on
						// the game's own start date.
						if (game.sport != "soccer"  ||
						   (game.sport == "soccer" && (game.leagueName == "MLS" || game.leagueName == "CHLG")))
						{
							onairTime = new DateTime(game.gamestart.Year, game.gamestart.Month, game.gamestart.Day, Globals.onairTime.Hour, Globals.onairTime.Minute, 0);
						}
						else 
						{
							onairTime = new DateTime(game.gamestart.Year, game.gamestart.Month, game.gamestart.Day, Globals.onairTime2.Hour, Globals.onairTime2.Minute, 0);
						}

						// The {true} placeholder is formatted as True, which MySQL reads as 1 for
						// output. In the default SQL mode, MySQL also takes the double-quoted
						// status as a string literal.
						m_dbCommand.CommandText = $"INSERT INTO score (leagueID, hteamID, vteamID, gamestate, hscore, vscore, output, status, gamestart, expires, " +
                                                    $"onairstart, datafeedID, sourceID) VALUES ({leagueID}, {hTeamID}, {vTeamID}, '{MySqlHelper.EscapeString(game.state)}', '{MySqlHelper.EscapeString(game.hScore)}', '{MySqlHelper.EscapeString(game.vScore)}', {true}, " +
                                                    $"\"{MySqlHelper.EscapeString(game.status)}\", '{game.gamestart.ToString(MYSQL_DATETIME_FORMAT)}', '{expiresTime.ToString(MYSQL_DATETIME_FORMAT)}', '{onairTime.ToString(MYSQL_DATETIME_FORMAT)}', {game.datafeedId}, {m_dataSourceID})";
                    }
                    else
                    {
                        m_dbCommand.CommandText = $"INSERT INTO score (leagueID, hteamID, vteamID, gamestate, hscore, vscore, output, status, gamestart, expires, " +
                                                    $"datafeedID, sourceID) VALUES ({leagueID}, {hTeamID}, {vTeamID}, '{MySqlHelper.EscapeString(game.state)}', '{MySqlHelper.EscapeString(game.hScore)}', '{MySqlHelper.EscapeString(game.vScore)}', {true}, " +
                                                    $"\"{MySqlHelper.EscapeString(game.status)}\", '{game.gamestart.ToString(MYSQL_DATETIME_FORMAT)}', '{expiresTime.ToString(MYSQL_DATETIME_FORMAT)}', {game.datafeedId}, {m_dataSourceID})";
                    }
                    // The status line shows the full INSERT text before it runs.
                    Globals.Form.UpdateStatus($"Game Inserted: { m_dbCommand.CommandText}" );
                    m_dbCommand.ExecuteNonQuery();
                    // The new score ID keys every tag insert below. All tags are inserted, because
                    // a new score has none.
                    id = (Int32)m_dbCommand.LastInsertedId;

                    foreach (var tag in tags)
                    {
                        m_dbCommandInsertTag.Parameters["@key"].Value = tag.k;
                        m_dbCommandInsertTag.Parameters["@value"].Value = tag.v;
                        m_dbCommandInsertTag.Parameters["@type"].Value = tag.t;
                        m_dbCommandInsertTag.Parameters["@id"].Value = id;
                        m_dbCommandInsertTag.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception x)
            {
                ErrorLog.Log(ErrorLogType.ERROR, "UpdateGame(): " + x.Message);
            }
        }

        /// <summary>
        /// Syncs one tennis organization, stored as a custom_topic, with its matches stored as
        /// custom rows. The topic is found by name, source and hub, or created if missing. For an
        /// existing topic, its rows and tags are loaded first. Topic tags and match tags are then
        /// updated or inserted, and rows for matches missing from the feed are deleted, all in one
        /// transaction.
        /// </summary>
        public void UpdateTennis(Tennis tennis)
        {
            DBInit();

            if (DBConnect())
            {
                var organizationID = 0; // This is the custom_topic
                Dictionary<long, int> currentCustomIDs = new Dictionary<long, int>();  // key=datafeed_id, value=id (custom.ID)
                Dictionary<int, Dictionary<String, DTag>> currentTags = new Dictionary<int, Dictionary<String, DTag>>();  // key=customID, value D[key=tag, value=DTag]
                Dictionary<String, DTag> topicTags = new Dictionary<String, DTag>(); // key=tag, value=DTag

                // See if the organization exists
                try
                {
                    // Name, sourceID and hub together identify the topic, so the same organization
                    // name from another source is a separate topic.
                    m_dbCommand.CommandText = $@"SELECT ID FROM custom_topic WHERE name='{MySqlHelper.EscapeString(tennis.organization)}' AND sourceID={m_dataSourceID}";
                    if (Globals.hubID.HasValue)
                        m_dbCommand.CommandText += $" AND hubID={Globals.hubID}";
                    else
                        m_dbCommand.CommandText += " AND hubID IS NULL";

                    using (MySqlDataReader reader = m_dbCommand.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            organizationID = reader.GetInt32(0);
                        }
                    }

                    // A newly created topic has no rows or tags yet, so the loads are skipped and
                    // every match below is inserted.
                    if (organizationID == 0)
                    {
                        // no organization - add it
                        if (!Globals.hubID.HasValue)
                            m_dbCommand.CommandText = $@"INSERT INTO custom_topic (name, broadcastName, sourceID) VALUES('{MySqlHelper.EscapeString(tennis.organization)}', '{MySqlHelper.EscapeString(tennis.organization)}', {m_dataSourceID})";
                        else
                            m_dbCommand.CommandText = $@"INSERT INTO custom_topic (name, broadcastName, hubID, sourceID) VALUES('{MySqlHelper.EscapeString(tennis.organization)}', '{MySqlHelper.EscapeString(tennis.organization)}', {Globals.hubID}, {m_dataSourceID})";

                        m_dbCommand.ExecuteNonQuery();
                        organizationID = (Int32)m_dbCommand.LastInsertedId;
                    }
                    else
                    {
                        // record exists get: custom IDs
                        m_dbCommand.CommandText = $@"SELECT ID, datafeedID FROM custom WHERE topicID={organizationID} AND datafeedID IS NOT NULL";
                        // Keyed by datafeedID, which holds match.gamecode for tennis. When two
                        // rows share a datafeedID, the first one read is kept.
                        using (MySqlDataReader reader = m_dbCommand.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                Int32 id = reader.GetInt32(0);
                                Int64 datafeedID = reader.GetInt64(1);
                                if (!currentCustomIDs.ContainsKey(datafeedID))
                                {
                                    currentCustomIDs.Add(datafeedID, id);  // datafeedID, ID
                                    currentTags.Add(id, new Dictionary<String, DTag>());
                                }
                            }
                        }

                        // Get the current organization tags
                        m_dbCommand.CommandText = $@"SELECT TOPIC.ID, TAG.`key`, TAG.`value`, TAG.ID FROM custom_topic TOPIC JOIN custom_topic_tag TAG ON TAG.topicID=TOPIC.ID WHERE TOPIC.ID={organizationID}";
                        // Loads the topic's tags by key. The first value per key wins, and the key
                        // later decides between updating and inserting.
                        using (MySqlDataReader reader = m_dbCommand.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                int topicID = reader.GetInt32(0); // TOPIC ID
                                String k = reader.GetString(1);
                                String v = String.Empty;
                                if (!reader.IsDBNull(2))
                                    v = reader.GetString(2);
                                Int32 id = reader.GetInt32(3); // tag ID

                                DTag t = new DTag(id, k, v);

                                if (!topicTags.ContainsKey(k))
                                    topicTags.Add(k, t);
                            }
                        }

                        // Now get the current game tags
                        if (currentCustomIDs.Count > 0)
                        {
                            m_dbCommand.CommandText = $@"SELECT C.ID, TAG.`key`, TAG.`value`, TAG.ID FROM custom C JOIN custom_tag TAG ON TAG.customID=C.ID WHERE C.topicID={organizationID}";
                            using (MySqlDataReader reader = m_dbCommand.ExecuteReader())
                            {
                                while (reader.Read())
                                {
                                    Int32 customID = reader.GetInt32(0); // CUSTOM ID
                                    String k = reader.GetString(1);
                                    String v = String.Empty;
                                    if (!reader.IsDBNull(2))
                                        v = reader.GetString(2);
                                    Int32 id = reader.GetInt32(3); // tag ID

                                    // The first tag read for each key wins, as for the topic
                                    // tags above.
                                    if (currentTags.ContainsKey(customID) && !currentTags[customID].ContainsKey(k))
                                    {
                                        DTag t = new DTag(id, k, v);
                                        currentTags[customID].Add(k, t);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception x)
                {
                    ErrorLog.Log(ErrorLogType.ERROR, "UpdateTennis(): " + x.Message);
                    // Syncing against a partial load would insert rows that already exist.
                    organizationID = 0;
                }

                // Stops here when the topic could not be found or created. Nothing is written and
                // the connection is closed.
                if (organizationID == 0)
                {
                    DBDisconnect();
                    return;
                }


                try
                {
                    // Topic tag writes, match writes and deletions share this transaction. An
                    // exception outside the per-match and per-tag handlers skips Commit and is
                    // logged below.
                    using (MySqlTransaction transaction = m_dbConn.BeginTransaction())
                    {
                        // update custom topic tags
                        List<DTag> tags = new List<DTag>();
                        tags.Add(new DTag("organization", tennis.organization));
                        tags.Add(new DTag("tournament", tennis.tournament));
                        tags.Add(new DTag("tournamentShort", tennis.tournamentShort));

                        foreach (var tag in tags)
                        {
                            // update the organization/topic tags (organization, tournament, tournamentShort)
							if (topicTags.ContainsKey(tag.k))
							{
								// An existing topic tag is updated only when its text differs. The
								// parameters are cleared first so none are left on m_dbCommand
								// from an earlier use.
								if (topicTags[tag.k].v != tag.v)
								{
									// update if needed
									try
									{
										m_dbCommand.CommandText = @"UPDATE custom_topic_tag SET `value`=@value WHERE ID=@id AND `key`=@key";
										m_dbCommand.Parameters.Clear();
										m_dbCommand.Parameters.AddWithValue("@key", tag.k);
										m_dbCommand.Parameters.AddWithValue("@value", tag.v);
										m_dbCommand.Parameters.AddWithValue("@id", topicTags[tag.k].id);
										m_dbCommand.ExecuteNonQuery();
									}
									catch (Exception x)
									{
										ErrorLog.Log(ErrorLogType.ERROR, x.Message);
									}

								}
                            }
                            else
                            {
                                // insert if not present
                                m_dbCommand.CommandText = $@"INSERT INTO custom_topic_tag (topicID, `key`, `value`, `type`) VALUES ({organizationID}, '{tag.k}', '{MySqlHelper.EscapeString(tag.v)}', '{tag.t}')";
                                // A missing topic tag is inserted with its value escaped into the
                                // SQL text. The key and type come from the fixed list above.
                                m_dbCommand.ExecuteNonQuery();
                            }
                        }

                        // now go through and update/insert the "events" (tournaments, matches)
                        foreach (var match in tennis.matches)
                        {
                            try
                            {
                                List<DTag> tags2 = new List<DTag>();
                                // gamestart is stored as given and gamestartPT 3 hours earlier,
                                // both as date tags, as UpdateGame does for games.
                                tags2.Add(new DTag("gamestart", match.gamestart.ToString(MYSQL_DATETIME_FORMAT), "date"));
                                tags2.Add(new DTag("gamestartPT", match.gamestart.AddHours(-3.0).ToString(MYSQL_DATETIME_FORMAT), "date"));
                                tags2.Add(new DTag("status", match.status));

                                tags2.Add(new DTag("roundname", match.roundname));
                                tags2.Add(new DTag("round", match.round.ToString(), "number"));
                                tags2.Add(new DTag("t1won", match.t1won.ToString(), "boolean"));
                                tags2.Add(new DTag("t2won", match.t2won.ToString(), "boolean"));
                                tags2.Add(new DTag("t1seed", match.t1seed));
                                tags2.Add(new DTag("t1p1fname", match.t1p1fname));
                                tags2.Add(new DTag("t1p1lname", match.t1p1lname));
                                tags2.Add(new DTag("t1p1gender", match.t1p1gender));
                                tags2.Add(new DTag("t2seed", match.t2seed));
                                tags2.Add(new DTag("t2p1fname", match.t2p1fname));
                                tags2.Add(new DTag("t2p1lname", match.t2p1lname));
                                tags2.Add(new DTag("t2p1gender", match.t2p1gender));
                                tags2.Add(new DTag("t1set1", match.t1set1));
                                tags2.Add(new DTag("t1set2", match.t1set2));
                                tags2.Add(new DTag("t1set3", match.t1set3));
                                tags2.Add(new DTag("t1set4", match.t1set4));
                                tags2.Add(new DTag("t1set5", match.t1set5));
                                tags2.Add(new DTag("t2set1", match.t2set1));
                                tags2.Add(new DTag("t2set2", match.t2set2));
                                tags2.Add(new DTag("t2set3", match.t2set3));
                                tags2.Add(new DTag("t2set4", match.t2set4));
                                tags2.Add(new DTag("t2set5", match.t2set5));

                                var id = 0;
                                // match.gamecode is looked up as custom.datafeedID. A found row is
                                // updated tag by tag and then removed from currentCustomIDs, so
                                // the delete loop below keeps it.
                                if (currentCustomIDs.TryGetValue(match.gamecode, out id))
                                {
                                    // already exists - update
                                    if (currentTags.ContainsKey(id))
                                    {
                                        foreach (var tag in tags2)
                                        {
                                            // Update if we can and if the tags have changed
                                            if (currentTags[id].ContainsKey(tag.k) && currentTags[id][tag.k].v != tag.v)
                                            {
                                                // Update the tag
                                                try
                                                {
													// Only tag keys already stored for the match are
													// updated, by tag ID and key. A new key for an
													// existing match is not inserted here, unlike in
													// UpdateGolf.
													m_dbCommand.CommandText = @"UPDATE custom_tag SET `value`=@value WHERE ID=@id AND `key`=@key";
													m_dbCommand.Parameters.Clear();
													m_dbCommand.Parameters.AddWithValue("@key", tag.k);
													m_dbCommand.Parameters.AddWithValue("@value", tag.v);
													m_dbCommand.Parameters.AddWithValue("@id", currentTags[id][tag.k].id);
													m_dbCommand.ExecuteNonQuery();
                                                }
												catch (Exception x)
												{
													ErrorLog.Log(ErrorLogType.ERROR, x.Message);
												}
											}
                                        }
                                    }
                                    // Removing the entry marks the match as present in this feed.
                                    currentCustomIDs.Remove(match.gamecode);
                                }
                                else
                                {
                                    // doesn't exist - create it
                                    m_dbCommand.CommandText = $"INSERT INTO custom (topicID, output, datafeedID) VALUES ({organizationID}, 1, {match.gamecode})";
                                    // A new match row gets output 1 and the feed gamecode as its
                                    // datafeedID. Every tag is then inserted under the ID returned
                                    // by LastInsertedId.
                                    m_dbCommand.ExecuteNonQuery();
                                    id = (Int32)m_dbCommand.LastInsertedId;

                                    foreach (var tag in tags2)
                                    {
                                        m_dbCommand.CommandText = $"INSERT INTO custom_tag (customID, `key`, `value`, `type`) VALUES ({id}, '{tag.k}', '{MySqlHelper.EscapeString(tag.v)}', '{tag.t}')";
                                        m_dbCommand.ExecuteNonQuery();
                                    }
                                }
                            }
                            catch (Exception x)
                            {
                                ErrorLog.Log(ErrorLogType.ERROR, "UpdateTennis(): " + x.Message);
                            }
                        }

                        // delete unused games ("custom")
                        foreach (var id in currentCustomIDs.Values)
                        {
                            // Rows still left in currentCustomIDs had no match in this feed and
                            // are deleted. For example, three stored matches and a feed with two
                            // of them leave one ID to delete.
                            m_dbCommand.CommandText = $"DELETE FROM custom WHERE ID={id}";
                            m_dbCommand.ExecuteNonQuery();
                        }

                        transaction.Commit();
                    }
                }
                catch (Exception x)
                {
                    ErrorLog.Log(ErrorLogType.ERROR, "UpdateTennis(): " + x.Message);
                }
                DBDisconnect();
            }
        }

        /// <summary>
        /// The stored custom row ID and priority for one golfer, kept by UpdateGolf under the feed
        /// golfer ID.
        /// </summary>
        class CurrentGolfer
        {
            public Int32 id;
            public Int32 priority;

            public CurrentGolfer()
            {
            }
        }

        /// <summary>
        /// Same update as UpdateTennis for a golf tournament. Golfers are custom rows ordered by a
        /// priority column, and the topic has six tags. Unlike the tennis and racing methods, a tag
        /// key missing on an existing golfer is inserted too.
        /// </summary>
        public void UpdateGolf(Golf golf)
        {
            DBInit();

            if (DBConnect())
            {
                var organizationID = 0; // custom_topic
                Dictionary<long, CurrentGolfer> currentGolfers = new Dictionary<long, CurrentGolfer>();  // key=datafeed_id, value=id (custom.ID)
                Dictionary<int, Dictionary<String, DTag>> currentTags = new Dictionary<int, Dictionary<String, DTag>>();  // key=customID, value D[key=tag, value=DTag]
                Dictionary<String, DTag> topicTags = new Dictionary<String, DTag>(); // key=tag, value=DTag

                // See if the organization exists
                try
                {
                    // The topic is looked up by organization name, source and hub, the same way as
                    // in UpdateTennis.
                    m_dbCommand.CommandText = $@"SELECT ID FROM custom_topic WHERE name='{MySqlHelper.EscapeString(golf.organization)}' AND sourceID={m_dataSourceID}";
                    if (Globals.hubID.HasValue)
                        m_dbCommand.CommandText += $" AND hubID={Globals.hubID}";
                    else
                        m_dbCommand.CommandText += " AND hubID IS NULL";
                    using (MySqlDataReader reader = m_dbCommand.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            organizationID = reader.GetInt32(0);
                        }
                    }

                    if (organizationID == 0)
                    {
                        // no organization - add it
                        if (!Globals.hubID.HasValue)
                            m_dbCommand.CommandText = $@"INSERT INTO custom_topic (name, broadcastName, sourceID) VALUES('{MySqlHelper.EscapeString(golf.organization)}', '{MySqlHelper.EscapeString(golf.organization)}', {m_dataSourceID})";
                        else
                            m_dbCommand.CommandText = $@"INSERT INTO custom_topic (name, broadcastName, hubID, sourceID) VALUES('{MySqlHelper.EscapeString(golf.organization)}', '{MySqlHelper.EscapeString(golf.organization)}', {Globals.hubID}, {m_dataSourceID})";

                        m_dbCommand.ExecuteNonQuery();
                        organizationID = (Int32)m_dbCommand.LastInsertedId;
                    }
                    else
                    {
                        // record exists get: custom IDs
                        m_dbCommand.CommandText = $@"SELECT ID, datafeedID, priority FROM custom WHERE topicID={organizationID} AND datafeedID IS NOT NULL";
                        // The stored priority is loaded with each golfer row. GetInt32 throws on a
                        // NULL priority, which fails the load, and the handler below then ends the
                        // whole run.
                        using (MySqlDataReader reader = m_dbCommand.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                Int32 id = reader.GetInt32(0);
                                Int64 datafeedID = reader.GetInt64(1);
                                Int32 priority = reader.GetInt32(2);
                                if (!currentGolfers.ContainsKey(datafeedID))
                                {
                                    CurrentGolfer g = new CurrentGolfer();
                                    g.id = id;
                                    g.priority = priority;
                                    currentGolfers.Add(datafeedID, g);  // datafeedID, CurrentGolfer
                                    currentTags.Add(id, new Dictionary<String, DTag>());
                                }
                            }
                        }

                        // Get the current organization tags
                        m_dbCommand.CommandText = $@"SELECT TAG.`key`, TAG.`value`, TAG.ID FROM custom_topic TOPIC JOIN custom_topic_tag TAG ON TAG.topicID=TOPIC.ID WHERE TOPIC.ID={organizationID}";
                        // This query does not select the topic ID column, so key, value and tag ID
                        // are at indexes 0 to 2.
                        using (MySqlDataReader reader = m_dbCommand.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                String k = reader.GetString(0);
                                String v = String.Empty;
                                if (!reader.IsDBNull(1))
                                    v = reader.GetString(1);
                                Int32 id = reader.GetInt32(2); // tag ID

                                DTag t = new DTag(id, k, v);

                                if (!topicTags.ContainsKey(k))
                                    topicTags.Add(k, t);
                            }
                        }

                        // Now get the current golfer tags
                        if (currentGolfers.Count > 0)
                        {
                            m_dbCommand.CommandText = $@"SELECT C.ID, TAG.`key`, TAG.`value`, TAG.ID FROM custom C JOIN custom_tag TAG ON TAG.customID=C.ID WHERE C.topicID={organizationID}";
                            using (MySqlDataReader reader = m_dbCommand.ExecuteReader())
                            {
                                while (reader.Read())
                                {
                                    Int32 customID = reader.GetInt32(0); // CUSTOM ID
                                    String k = reader.GetString(1);
                                    String v = String.Empty;
                                    if (!reader.IsDBNull(2))
                                        v = reader.GetString(2);
                                    Int32 id = reader.GetInt32(3); // tag ID

                                    // The first tag read for each key wins, as for the topic
                                    // tags above.
                                    if (currentTags.ContainsKey(customID) && !currentTags[customID].ContainsKey(k))
                                    {
                                        DTag t = new DTag(id, k, v);
                                        currentTags[customID].Add(k, t);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception x)
                {
                    ErrorLog.Log(ErrorLogType.ERROR, "UpdateGolf(): " + x.Message);
                    // Syncing against a partial load would insert rows that already exist.
                    organizationID = 0;
                }

                if (organizationID == 0)
                {
                    DBDisconnect();
                    return;
                }

                try
                {
                    using (MySqlTransaction transaction = m_dbConn.BeginTransaction())
                    {
                        // update custom topic tags
                        List<DTag> tags = new List<DTag>();
                        tags.Add(new DTag("organization", golf.organization));
                        tags.Add(new DTag("tournament", golf.tournament));
                        tags.Add(new DTag("tournamentShort", golf.tournamentShort));
                        tags.Add(new DTag("status", golf.status));
                        // rounds is stored as a number tag, while round keeps the feed's text as
                        // it is.
                        tags.Add(new DTag("rounds", golf.rounds.ToString(), "number"));
                        tags.Add(new DTag("round", golf.round));

                        foreach (var tag in tags)
                        {
                            // update the organization/topic tags (organization, tournament, tournamentShort, status, rounds, round)
                            if (topicTags.ContainsKey(tag.k))
                            {
                                if (topicTags[tag.k].v != tag.v)
                                {
                                    // update if needed
                                    try
                                    {
                                        m_dbCommand.CommandText = @"UPDATE custom_topic_tag SET `value`=@value WHERE ID=@id AND `key`=@key";
                                        m_dbCommand.Parameters.Clear();
                                        m_dbCommand.Parameters.AddWithValue("@key", tag.k);
                                        m_dbCommand.Parameters.AddWithValue("@value", tag.v);
                                        m_dbCommand.Parameters.AddWithValue("@id", topicTags[tag.k].id);
                                        m_dbCommand.ExecuteNonQuery();
                                    }
                                    catch (Exception x)
                                    {
                                        ErrorLog.Log(ErrorLogType.ERROR, x.Message);
                                    }

                                }
                            }
                            else
                            {
                                // insert if not present
                                m_dbCommand.CommandText = $@"INSERT INTO custom_topic_tag (topicID, `key`, `value`, `type`) VALUES ({organizationID}, '{tag.k}', '{MySqlHelper.EscapeString(tag.v)}', '{tag.t}')";
                                m_dbCommand.ExecuteNonQuery();
                            }
                        }

                        // now go through and update/insert the "events" (golfers)
                        var count = golf.golfers.Count;

                        // count starts at the number of golfers and drops by one per golfer,
                        // including after a failed one, so priority follows feed order. With three
                        // golfers, the first gets 3, the second 2 and the last 1.
                        foreach (var golfer in golf.golfers)
                        {
                            try
                            {
                                List<DTag> tags2 = new List<DTag>();
                                tags2.Add(new DTag("fname", golfer.fname));
                                tags2.Add(new DTag("lname", golfer.lname));
                                tags2.Add(new DTag("country", golfer.country));
                                tags2.Add(new DTag("status", golfer.status));
                                tags2.Add(new DTag("round", golfer.round));
                                tags2.Add(new DTag("currentHole", golfer.currentHole));
                                tags2.Add(new DTag("score", golfer.score));
                                tags2.Add(new DTag("place", golfer.place));
                                tags2.Add(new DTag("madeCut", golfer.madeCut.ToString(), "boolean"));
                                // A tee time is sent only when one is set; DateTime.MinValue means
                                // none. In that case a stored teeTime tag keeps its value.
                                if (golfer.teeTime != DateTime.MinValue)
                                    tags2.Add(new DTag("teeTime", golfer.teeTime.ToString(MYSQL_DATETIME_FORMAT), "date"));
                                tags2.Add(new DTag("currentRoundScore", golfer.currentRoundScore));
                                tags2.Add(new DTag("playoff", golfer.playoff.ToString(), "boolean"));

                                var id = 0;
                                CurrentGolfer g;
                                if (currentGolfers.TryGetValue(golfer.id, out g))
                                {
                                    // Priority is rewritten for every existing golfer on each run,
                                    // whether or not it changed, so it always follows the current
                                    // feed order.
                                    m_dbCommand.CommandText = $@"UPDATE custom SET priority={count} WHERE id={g.id}";
                                    m_dbCommand.ExecuteNonQuery();

                                    // already exists - update
                                    id = g.id;

                                    foreach (var tag in tags2)
                                    {
                                        // Update if we can and if the tags have changed
                                        if (currentTags.ContainsKey(id))
                                        {
                                            if (currentTags[id].ContainsKey(tag.k))
                                            {
                                                if (currentTags[id][tag.k].v != tag.v)
                                                {
                                                    // Update the tag
                                                    try
                                                    {
                                                        m_dbCommand.CommandText = @"UPDATE custom_tag SET `value`=@value WHERE ID=@id AND `key`=@key";
                                                        m_dbCommand.Parameters.Clear();
                                                        m_dbCommand.Parameters.AddWithValue("@key", tag.k);
                                                        m_dbCommand.Parameters.AddWithValue("@value", tag.v);
                                                        m_dbCommand.Parameters.AddWithValue("@id", currentTags[id][tag.k].id);
                                                        m_dbCommand.ExecuteNonQuery();
                                                    }
                                                    catch (Exception x)
                                                    {
                                                        ErrorLog.Log(ErrorLogType.ERROR, x.Message);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // need to insert the tag
                                                m_dbCommand.CommandText = $@"INSERT INTO custom_tag (customID, `key`, `value`, `type`) VALUES ({id}, '{tag.k}', '{MySqlHelper.EscapeString(tag.v)}', '{tag.t}')";
                                                // A key missing for an existing golfer is inserted,
                                                // for example a teeTime that first appears in a
                                                // later feed.
                                                m_dbCommand.ExecuteNonQuery();
                                            }
                                        }
                                    }
                                    // Removing the entry marks the golfer as present, so the
                                    // delete loop below keeps the row.
                                    currentGolfers.Remove(golfer.id);
                                }
                                else
                                {
                                    // doesn't exist - create it
                                    m_dbCommand.CommandText = $"INSERT INTO custom (topicID, output, datafeedID, priority) VALUES ({organizationID}, 1, {golfer.id}, {count})";
                                    m_dbCommand.ExecuteNonQuery();
                                    id = (Int32)m_dbCommand.LastInsertedId;

                                    foreach (var tag in tags2)
                                    {
                                        // Null values become empty strings before insert only on
                                        // this path; the update path above compares them as they
                                        // are.
                                        if (tag.v == null)
                                            tag.v = String.Empty;

                                        m_dbCommand.CommandText = $"INSERT INTO custom_tag (customID, `key`, `value`, `type`) VALUES ({id}, '{tag.k}', '{MySqlHelper.EscapeString(tag.v)}', '{tag.t}')";
                                        m_dbCommand.ExecuteNonQuery();
                                    }
                                }
                            }
                            catch (Exception x)
                            {
                                ErrorLog.Log(ErrorLogType.ERROR, "UpdateGolf(): " + x.Message);
                            }
                            count--;
                        }

                        // delete unused games ("custom")
                        foreach (var item in currentGolfers.Values)
                        {
                            // Golfers missing from this feed have their custom rows deleted.
                            m_dbCommand.CommandText = $"DELETE FROM custom WHERE ID={item.id}";
                            m_dbCommand.ExecuteNonQuery();
                        }

                        transaction.Commit();
                    }
                }
                catch (Exception x)
                {
                    ErrorLog.Log(ErrorLogType.ERROR, "UpdateGolf(): " + x.Message);
                }

                DBDisconnect();
            }
        }

        /// <summary>
        /// The stored custom row ID and priority for one driver, kept by UpdateAutoRacing under the
        /// feed driver ID.
        /// </summary>
        class CurrentDriver
        {
            public Int32 id;
            public Int32 priority;

            public CurrentDriver()
            {
            }
        }

        /// <summary>
        /// Same update for a single race. The topic is found by ar.name, race-level values become
        /// topic tags, and drivers become custom rows ordered by priority, as golfers are. As in
        /// UpdateTennis, an existing driver only has the tag keys it already has updated; new keys
        /// are not inserted.
        /// </summary>
        public void UpdateAutoRacing(AutoRacing ar)
        {
            DBInit();

            if (DBConnect())
            {
                var organizationID = 0; // custom_topic
                Dictionary<long, CurrentDriver> currentDrivers = new Dictionary<long, CurrentDriver>();  // key=datafeed_id, value=id (custom.ID)
                Dictionary<int, Dictionary<String, DTag>> currentTags = new Dictionary<int, Dictionary<String, DTag>>();  // key=customID, value D[key=tag, value=DTag]
                Dictionary<String, DTag> topicTags = new Dictionary<String, DTag>(); // key=tag, value=DTag

                // See if the organization exists
                try
                {
                    // The topic is keyed by race name, source and hub, so each distinct race name
                    // gets its own custom_topic.
                    m_dbCommand.CommandText = $@"SELECT ID FROM custom_topic WHERE name='{MySqlHelper.EscapeString(ar.name)}' AND sourceID={m_dataSourceID}";
                    if (Globals.hubID.HasValue)
                        m_dbCommand.CommandText += $" AND hubID={Globals.hubID}";
                    else
                        m_dbCommand.CommandText += " AND hubID IS NULL";
                    using (MySqlDataReader reader = m_dbCommand.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            organizationID = reader.GetInt32(0);
                        }
                    }

                    if (organizationID == 0)
                    {
                        // no organization - add it
                        if (!Globals.hubID.HasValue)
                            m_dbCommand.CommandText = $@"INSERT INTO custom_topic (name, broadcastName, sourceID) VALUES('{MySqlHelper.EscapeString(ar.name)}', '{MySqlHelper.EscapeString(ar.name)}', { m_dataSourceID})";
                        else
                            m_dbCommand.CommandText = $@"INSERT INTO custom_topic (name, broadcastName, hubID, sourceID) VALUES('{MySqlHelper.EscapeString(ar.name)}', '{MySqlHelper.EscapeString(ar.name)}', {Globals.hubID}, {m_dataSourceID})";

                        m_dbCommand.ExecuteNonQuery();
                        organizationID = (Int32)m_dbCommand.LastInsertedId;
                    }
                    else
                    {
                        // record exists get: custom IDs
                        m_dbCommand.CommandText = $@"SELECT ID, datafeedID, priority FROM custom WHERE topicID={organizationID} AND datafeedID IS NOT NULL";
                        using (MySqlDataReader reader = m_dbCommand.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                Int32 id = reader.GetInt32(0);
                                Int64 datafeedID = reader.GetInt64(1);
                                Int32 priority = reader.GetInt32(2);
                                if (!currentDrivers.ContainsKey(datafeedID))
                                {
                                    CurrentDriver d = new CurrentDriver();
                                    d.id = id;
                                    d.priority = priority;
                                    currentDrivers.Add(datafeedID, d);  // datafeedID, CurrentDriver
                                    currentTags.Add(id, new Dictionary<String, DTag>());
                                }
                            }
                        }

                        // Get the current organization tags
                        m_dbCommand.CommandText = $@"SELECT TAG.`key`, TAG.`value`, TAG.ID FROM custom_topic TOPIC JOIN custom_topic_tag TAG ON TAG.topicID=TOPIC.ID WHERE TOPIC.ID={organizationID}";
                        using (MySqlDataReader reader = m_dbCommand.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                String k = reader.GetString(0);
                                String v = String.Empty;
                                if (!reader.IsDBNull(1))
                                    v = reader.GetString(1);
                                Int32 id = reader.GetInt32(2); // tag ID

                                DTag t = new DTag(id, k, v);

                                if (!topicTags.ContainsKey(k))
                                    topicTags.Add(k, t);
                            }
                        }

                        // Now get the current driver tags
                        if (currentDrivers.Count > 0)
                        {
                            // Driver tags are loaded only when at least one driver row exists. The
                            // first value per key wins for each row.
                            m_dbCommand.CommandText = $@"SELECT C.ID, TAG.`key`, TAG.`value`, TAG.ID FROM custom C JOIN custom_tag TAG ON TAG.customID=C.ID WHERE C.topicID={organizationID}";
                            using (MySqlDataReader reader = m_dbCommand.ExecuteReader())
                            {
                                while (reader.Read())
                                {
                                    Int32 customID = reader.GetInt32(0); // CUSTOM ID
                                    String k = reader.GetString(1);
                                    String v = String.Empty;
                                    if (!reader.IsDBNull(2))
                                        v = reader.GetString(2);
                                    Int32 id = reader.GetInt32(3); // tag ID

                                    // The first tag read for each key wins, as for the topic
                                    // tags above.
                                    if (currentTags.ContainsKey(customID) && !currentTags[customID].ContainsKey(k))
                                    {
                                        DTag t = new DTag(id, k, v);
                                        currentTags[customID].Add(k, t);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception x)
                {
                    ErrorLog.Log(ErrorLogType.ERROR, "UpdateAutoRacing(): " + x.Message);
                    // Syncing against a partial load would insert rows that already exist.
                    organizationID = 0;
                }

                if (organizationID == 0)
                {
                    DBDisconnect();
                    return;
                }

                try
                {
                    using (MySqlTransaction transaction = m_dbConn.BeginTransaction())
                    {
                        // update custom topic tags
                        List<DTag> tags = new List<DTag>();
                        tags.Add(new DTag("race", ar.race));
                        tags.Add(new DTag("status", ar.status));
                        // raceStart is stored as a date tag; distance, laps and lapsCompleted are
                        // stored as number tags through ToString.
                        tags.Add(new DTag("raceStart", ar.raceStart.ToString(MYSQL_DATETIME_FORMAT), "date"));
                        tags.Add(new DTag("distance", ar.distance.ToString(), "number"));
                        tags.Add(new DTag("laps", ar.laps.ToString(), "number"));
                        tags.Add(new DTag("lapsCompleted", ar.lapsCompleted.ToString(), "number"));

                        foreach (var tag in tags)
                        {
                            // update the organization/topic tags (race, status, raceStart, distance, laps, lapsCompleted)
                            if (topicTags.ContainsKey(tag.k))
                            {
                                if (topicTags[tag.k].v != tag.v)
                                {
                                    // update if needed
                                    try
                                    {
                                        m_dbCommand.CommandText = @"UPDATE custom_topic_tag SET `value`=@value WHERE ID=@id AND `key`=@key";
                                        m_dbCommand.Parameters.Clear();
                                        m_dbCommand.Parameters.AddWithValue("@key", tag.k);
                                        m_dbCommand.Parameters.AddWithValue("@value", tag.v);
                                        m_dbCommand.Parameters.AddWithValue("@id", topicTags[tag.k].id);
                                        m_dbCommand.ExecuteNonQuery();
                                    }
                                    catch (Exception x)
                                    {
                                        ErrorLog.Log(ErrorLogType.ERROR, x.Message);
                                    }

                                }
                            }
                            else
                            {
                                // insert if not present
                                m_dbCommand.CommandText = $@"INSERT INTO custom_topic_tag (topicID, `key`, `value`, `type`) VALUES ({organizationID}, '{tag.k}', '{MySqlHelper.EscapeString(tag.v)}', '{tag.t}')";
                                m_dbCommand.ExecuteNonQuery();
                            }
                        }

                        // now go through and update/insert the "events" (drivers)
                        var count = ar.drivers.Count;

                        // Priority counts down from the number of drivers in feed order; for
                        // example, 20 drivers get 20 down to 1. The decrement runs even when a
                        // driver fails.
                        foreach (var driver in ar.drivers)
                        {
                            try
                            {
                                List<DTag> tags2 = new List<DTag>();
                                tags2.Add(new DTag("fname", driver.fname));
                                tags2.Add(new DTag("lname", driver.lname));
                                tags2.Add(new DTag("carMake", driver.carMake));
                                tags2.Add(new DTag("carNumber", driver.carNumber));
                                tags2.Add(new DTag("polePosition", driver.polePosition));
                                tags2.Add(new DTag("position", driver.position));

                                var id = 0;
                                CurrentDriver d;
                                if (currentDrivers.TryGetValue(driver.id, out d))
                                {
                                    // Every existing driver's priority is rewritten on each run to
                                    // follow the current feed order.
                                    m_dbCommand.CommandText = $@"UPDATE custom SET priority={count} WHERE id={d.id}";
                                    m_dbCommand.ExecuteNonQuery();

                                    // already exists - update
                                    id = d.id;

                                    foreach (var tag in tags2)
                                    {
                                        // Update if we can and if the tags have changed
                                        if (currentTags.ContainsKey(id) && currentTags[id].ContainsKey(tag.k) && currentTags[id][tag.k].v != tag.v)
                                        {
                                            // Update the tag
                                            try
                                            {
                                                // Updates only a tag whose text changed, by tag ID
                                                // and key, with the parameters cleared first.
                                                m_dbCommand.CommandText = @"UPDATE custom_tag SET `value`=@value WHERE ID=@id AND `key`=@key";
                                                m_dbCommand.Parameters.Clear();
                                                m_dbCommand.Parameters.AddWithValue("@key", tag.k);
                                                m_dbCommand.Parameters.AddWithValue("@value", tag.v);
                                                m_dbCommand.Parameters.AddWithValue("@id", currentTags[id][tag.k].id);
                                                m_dbCommand.ExecuteNonQuery();
                                            }
                                            catch (Exception x)
                                            {
                                                ErrorLog.Log(ErrorLogType.ERROR, x.Message);
                                            }
                                        }
                                    }
                                    currentDrivers.Remove(driver.id);
                                }
                                else
                                {
                                    // doesn't exist - create it
                                    m_dbCommand.CommandText = $"INSERT INTO custom (topicID, output, datafeedID, priority) VALUES ({organizationID}, 1, {driver.id}, {count})";
                                    // A new driver row gets output 1, the feed driver ID as its
                                    // datafeedID and the current count as its priority, and then
                                    // all six tags are inserted.
                                    m_dbCommand.ExecuteNonQuery();
                                    id = (Int32)m_dbCommand.LastInsertedId;

                                    foreach (var tag in tags2)
                                    {
                                        m_dbCommand.CommandText = $"INSERT INTO custom_tag (customID, `key`, `value`, `type`) VALUES ({id}, '{tag.k}', '{MySqlHelper.EscapeString(tag.v)}', '{tag.t}')";
                                        m_dbCommand.ExecuteNonQuery();
                                    }
                                }
                            }
                            catch (Exception x)
                            {
                                ErrorLog.Log(ErrorLogType.ERROR, "UpdateAutoRacing(): " + x.Message);
                            }
                            count--;
                        }

                        // delete unused games ("custom")
                        foreach (var item in currentDrivers.Values)
                        {
                            // Drivers missing from this feed have their custom rows deleted before
                            // the commit.
                            m_dbCommand.CommandText = $"DELETE FROM custom WHERE ID={item.id}";
                            m_dbCommand.ExecuteNonQuery();
                        }

                        transaction.Commit();
                    }
                }
                catch (Exception x)
                {
                    ErrorLog.Log(ErrorLogType.ERROR, "UpdateAutoRacing(): " + x.Message);
                }

                DBDisconnect();
            }
        }
    }
}
