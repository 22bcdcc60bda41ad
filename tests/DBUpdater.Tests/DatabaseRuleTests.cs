using System;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using MySql.Data.MySqlClient;
using Xunit;

namespace DBUpdater.Tests
{
    /// <summary>
    /// DatabaseAccessor's rules for what is inserted, updated, left alone and deleted.
    /// </summary>
    public class DatabaseRuleTests
    {
        public DatabaseRuleTests()
        {
            Db.Reset();
        }

        static string Nba(string state, string minutes, string vScore)
        {
            return Feed.Score("nba-scores", "nba-score", "status=\"" + state + "\" segment-number=\"3\" minutes=\"" + minutes + "\" seconds=\"0\"", "",
                "<linescore score=\"" + vScore + "\"/>", "<linescore score=\"50\"/>");
        }

        [Fact]
        public void AnExistingGameIsUpdatedNotDuplicated()
        {
            XMLParser.ParseXML(Nba("In-Progress", "5", "48"));
            int tags = Convert.ToInt32(Db.Scalar("SELECT COUNT(*) FROM score_tag"));
            XMLParser.ParseXML(Nba("In-Progress", "4", "52"));

            object[] row = Db.Rows("SELECT ID, vscore, status FROM score").Single();
            Assert.Equal(new object[] { "52", "4:00 3rd" }, row.Skip(1));
            Assert.Equal("4:00", Db.Tags("score", row[0])["clock"]);
            Assert.Equal(tags, Convert.ToInt32(Db.Scalar("SELECT COUNT(*) FROM score_tag")));
        }

        [Fact]
        public void AFailedBatchLeavesNoConnectionOpen()
        {
            XMLParser.ParseXML(Nba("In-Progress", "5", "48"));
            try
            {
                // A stored score with no status, which another writer may leave, fails the load.
                Db.Exec("ALTER TABLE score MODIFY status VARCHAR(64) NULL; UPDATE score SET status=NULL");
                XMLParser.ParseXML(Nba("In-Progress", "4", "52"));

                Assert.Equal(ConnectionState.Closed, App.Get<MySqlConnection>(Globals.db, "m_dbConn").State);
            }
            finally
            {
                Db.Exec("DELETE FROM score; ALTER TABLE score MODIFY status VARCHAR(64) NOT NULL");
            }
        }

        [Fact]
        public void AManualGameIsLeftAlone()
        {
            XMLParser.ParseXML(Nba("In-Progress", "5", "48"));
            Db.Exec("UPDATE score SET manual=1");
            XMLParser.ParseXML(Nba("Final", "0", "60"));

            Assert.Equal(new object[] { "48", "5:00 3rd" }, Db.Rows("SELECT vscore, status FROM score").Single());
            Assert.Equal("5:00", Db.Tags("score", Db.Scalar("SELECT ID FROM score"))["clock"]);
        }

        [Fact]
        public void AFinalGameThatStartedBeforeYesterdayIsNotWritten()
        {
            XMLParser.ParseXML(Feed.Score("nba-scores", "nba-score", "status=\"Final\" segment-number=\"4\"", start: DateTime.Today.AddDays(-2).AddHours(23), code: 1));
            XMLParser.ParseXML(Feed.Score("nba-scores", "nba-score", "status=\"Final\" segment-number=\"4\"", start: DateTime.Today.AddDays(-1), code: 2));

            Assert.Equal(new object[] { 2L }, Db.Rows("SELECT datafeedID FROM score").Select(r => r[0]));
        }

        [Theory]
        [InlineData("nba", true, "18:45")]
        [InlineData("epl", true, "07:00")]
        [InlineData("mls", true, "18:45")]
        [InlineData("nba", false, null)]
        public void ExpiryAndOnairFollowTheSetupTimes(string league, bool onairEnabled, string onair)
        {
            DateTime expiry = Globals.expiryTime, onairTime = Globals.onairTime, onairTime2 = Globals.onairTime2;
            try
            {
                Globals.expiryTime = new DateTime(2013, 1, 1, 4, 0, 0);
                Globals.onairTime = new DateTime(2013, 1, 1, 18, 45, 0);
                Globals.onairTime2 = new DateTime(2013, 1, 1, 7, 0, 0);
                Globals.onairTimeEnabled = onairEnabled;
                DateTime start = DateTime.Today.AddHours(20);
                XMLParser.ParseXML(league == "nba"
                    ? Feed.Score("nba-scores", "nba-score", "status=\"Pre-Game\"", start: start)
                    : Feed.Soccer(league, "status=\"Pre-Game\"", start: start));

                object[] row = Db.Rows("SELECT expires, onairstart, gamestart FROM score").Single();
                Assert.Equal(DateTime.Today.AddDays(1).AddHours(4), row[0]);
                Assert.Equal(onair == null ? (object)DBNull.Value : DateTime.Today.Add(TimeSpan.Parse(onair)), row[1]);
                Assert.Equal(start.AddHours(-3).ToString("yyyy-MM-dd HH:mm:ss"), Db.Tags("score", Db.Scalar("SELECT ID FROM score"))["gamestartPT"]);
            }
            finally
            {
                Globals.expiryTime = expiry;
                Globals.onairTime = onairTime;
                Globals.onairTime2 = onairTime2;
            }
        }

        [Fact]
        public void GolfersWhoLeftTheFeedAreDeletedAndTheRestReranked()
        {
            string golf = App.Doc("golf.xml");
            XMLParser.ParseXML(golf);
            // Cole (503) leaves the leaderboard; Baker moves ahead of Archer.
            string[] golfers = Regex.Split(golf, "(?=<golfer-results>)|(?<=</golfer-results>)");
            XMLParser.ParseXML(golfers[0] + golfers[3] + golfers[1] + golfers[golfers.Length - 1]);

            Assert.Equal(new[] { new object[] { 502L, 2 }, new object[] { 501L, 1 } }, Db.Rows("SELECT datafeedID, priority FROM custom ORDER BY priority DESC"));
            Assert.Equal(0L, Db.Scalar("SELECT COUNT(*) FROM custom_tag WHERE customID NOT IN (SELECT ID FROM custom)"));
        }

        [Fact]
        public void TennisMatchesThatLeftTheFeedAreDeleted()
        {
            string tennis = App.Doc("tennis.xml");
            XMLParser.ParseXML(tennis);
            XMLParser.ParseXML(Regex.Replace(tennis, "<tennis-score>(?:(?!</tennis-score>).)*7002.*?</tennis-score>", "", RegexOptions.Singleline).Replace("games=\"7\"", "games=\"6\""));

            object[] match = Db.Rows("SELECT ID, datafeedID FROM custom").Single();
            Assert.Equal(7001L, match[1]);
            Assert.Equal("6(7)", Db.Tags("custom", match[0])["t1set2"]);
        }

        [Fact]
        public void PitcherTagsOnlyWhenBothPitchersAreNamed()
        {
            string extra = "<double-header double-header=\"false\"/><double-header-game-number number=\"0\"/>";
            XMLParser.ParseXML(Feed.Score("baseball-mlb-scores", "baseball-mlb-score", "status=\"Pre-Game\"", extra, code: 1));
            XMLParser.ParseXML(Feed.Score("baseball-mlb-scores", "baseball-mlb-score", "status=\"Pre-Game\"", extra, code: 2));
            string line = "<lines><line><current-line total=\"8.5\" fav-id=\"2\" fav-pts=\"-1.5\" fav-money=\"+140\" underdog-money=\"-160\" away-money=\"+120\" home-money=\"-140\" over-money=\"-110\" under-money=\"-110\"/></line></lines>";
            XMLParser.ParseXML("<?xml version=\"1.0\"?><sports-statistics><sports-odds>" +
                "<game sport=\"MLB\"><gamecode code=\"1\"/><visiting-team><team-code id=\"1\"/><starting-pitcher name=\"(L) Smith\"/></visiting-team><home-team><team-code id=\"2\"/><starting-pitcher name=\"(R) Jones\"/></home-team>" + line + "</game>" +
                "<game sport=\"MLB\"><gamecode code=\"2\"/><visiting-team><team-code id=\"1\"/><starting-pitcher name=\"(L) Smith\"/></visiting-team><home-team><team-code id=\"2\"/></home-team>" + line + "</game>" +
                "</sports-odds></sports-statistics>");

            var both = Db.Tags("score", Db.Scalar("SELECT ID FROM score WHERE datafeedID=1"));
            var one = Db.Tags("score", Db.Scalar("SELECT ID FROM score WHERE datafeedID=2"));
            Assert.Equal(new[] { "Smith", "Jones", "-140" }, new[] { both["vStartingPitcher"], both["hStartingPitcher"], both["hodds"] });
            Assert.False(one.ContainsKey("vStartingPitcher"));
            Assert.Equal("-140", one["hodds"]);
        }
    }
}
