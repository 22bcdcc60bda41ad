/*
 * Feeds one generated score document at a time to XMLParser.ParseXML and checks the long status,
 * the short status, the game state, the scores and the tags stored for it. The theories cover
 * basketball, football, hockey, soccer and baseball, and each case sets only the gamestate
 * attributes and extra elements that matter to it. Stored reads back game code 1, which is Feed's
 * default code.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace DBUpdater.Tests
{
    /// <summary>
    /// XMLParser's status rules per sport, read back from the score row and its tags.
    /// </summary>
    public class ParserRuleTests
    {
        public ParserRuleTests()
        {
            Db.Reset();
        }

        /// <summary>
        /// Returns status, the statusShort tag, gamestate, vscore and hscore, in that order.
        /// Indexing [0] throws if no row was stored for game 1.
        /// </summary>
        static string[] Stored()
        {
            object[] row = Db.Rows("SELECT ID, status, gamestate, vscore, hscore FROM score WHERE datafeedID=1")[0];
            Dictionary<string, string> tags = Db.Tags("score", row[0]);
            return new[] { (string)row[1], tags["statusShort"], (string)row[2], (string)row[3], (string)row[4] };
        }

        /// <summary>
        /// A period at 0:00 reads as its end. NBA segment 3 gives End 3rd, segment 6 is 2OT, and a
        /// final in segment 7 is Final(3OT). College segment 1 at zero is Half. In hockey,
        /// regular-season segment 5 is SO, while postseason segment 4 is OT and a postseason final
        /// in segment 6 is Final(3OT).
        /// </summary>
        [Theory]
        [InlineData("nba-scores", "nba-score", "status=\"In-Progress\" segment-number=\"2\" minutes=\"0\" seconds=\"0\"", "", "Half", "H")]
        [InlineData("cbk-scores", "cbk-score", "status=\"In-Progress\" segment-number=\"1\" minutes=\"0\" seconds=\"0.0\"", "", "Half", "H")]
        [InlineData("nba-scores", "nba-score", "status=\"In-Progress\" segment-number=\"3\" minutes=\"0\" seconds=\"0\"", "", "End 3rd", "3rd")]
        [InlineData("nba-scores", "nba-score", "status=\"In-Progress\" segment-number=\"5\" minutes=\"2\" seconds=\"0\"", "", "2:00 OT", "OT")]
        [InlineData("nba-scores", "nba-score", "status=\"In-Progress\" segment-number=\"6\" minutes=\"1\" seconds=\"30.4\"", "", "1:30 2OT", "2OT")]
        [InlineData("nba-scores", "nba-score", "status=\"In-Progress\" segment-number=\"6\" minutes=\"0\" seconds=\"0\"", "", "End 2OT", "2OT")]
        [InlineData("nba-scores", "nba-score", "status=\"Final\" segment-number=\"4\"", "", "Final", "F")]
        [InlineData("nba-scores", "nba-score", "status=\"Final\" segment-number=\"7\"", "", "Final(3OT)", "F(3OT)")]
        [InlineData("nba-scores", "nba-score", "status=\"Postponed\"", "", "Postponed", "PPD")]
        [InlineData("nfl-scores", "nfl-score", "status=\"In-Progress\" segment-number=\"2\" minutes=\"0\" seconds=\"0\" distance=\"\"", "", "Half", "H")]
        [InlineData("nfl-scores", "nfl-score", "status=\"In-Progress\" segment-number=\"4\" minutes=\"12\" seconds=\"5\" distance=\"\"", "", "12:05 4th", "4th")]
        [InlineData("nfl-scores", "nfl-score", "status=\"Final\" segment-number=\"5\" distance=\"\"", "", "Final(OT)", "F(OT)")]
        [InlineData("nhl-scores", "nhl-score", "status=\"In-Progress\" segment-number=\"5\"", "<gametype type=\"Regular Season\"/>", "SO", "SO")]
        [InlineData("nhl-scores", "nhl-score", "status=\"Final\" segment-number=\"5\"", "<gametype type=\"Regular Season\"/>", "Final(SO)", "F(SO)")]
        [InlineData("nhl-scores", "nhl-score", "status=\"In-Progress\" segment-number=\"4\" minutes=\"12\" seconds=\"0\"", "<gametype type=\"Postseason\"/>", "12:00 OT", "OT")]
        [InlineData("nhl-scores", "nhl-score", "status=\"Final\" segment-number=\"6\"", "<gametype type=\"Postseason\"/>", "Final(3OT)", "F(3OT)")]
        public void PeriodClockOvertimeAndFinalTexts(string league, string game, string gamestate, string extra, string status, string statusShort)
        {
            XMLParser.ParseXML(Feed.Score(league, game, gamestate, extra));

            string[] stored = Stored();
            Assert.Equal(status, stored[0]);
            Assert.Equal(statusShort, stored[1]);
        }

        [Fact]
        public void FootballDownPossessionAndPeriodTags()
        {
            // Game 1 is NFL segment 6, shown as 2OT, and team 1, the visitors, has the ball. Game
            // 2 is segment 1 with the home team on the ball, 4 yards to go and 4 from goal, which
            // reads as 1st and Goal.
            XMLParser.ParseXML(Feed.Score("nfl-scores", "nfl-score", "status=\"In-Progress\" segment-number=\"6\" minutes=\"3\" seconds=\"0\" down=\"3\" distance=\"7\" yards-from-goal=\"40\" team-possession-id=\"1\"", code: 1));
            XMLParser.ParseXML(Feed.Score("nfl-scores", "nfl-score", "status=\"In-Progress\" segment-number=\"1\" minutes=\"3\" seconds=\"0\" down=\"1\" distance=\"4\" yards-from-goal=\"4\" team-possession-id=\"2\"", code: 2));

            Dictionary<string, string> first = Db.Tags("score", Db.Scalar("SELECT ID FROM score WHERE datafeedID=1"));
            Dictionary<string, string> second = Db.Tags("score", Db.Scalar("SELECT ID FROM score WHERE datafeedID=2"));
            Assert.Equal(new[] { "3rd and 7", "True", "40", "2OT" }, new[] { first["down"], first["vpossession"], first["yardsfromgoal"], first["period"] });
            Assert.Equal(new[] { "1st and Goal", "False", "1st" }, new[] { second["down"], second["vpossession"], second["period"] });
        }

        /// <summary>
        /// The minute rounds up while seconds run, so 29:10 shows 30'. Added time counts past the
        /// half's end: 92:30 is 90'+3 in period 2, and 121:00 is 120'+1 in period 4. Period 5 is
        /// the shootout, with kicks shown in parentheses after each score, and a final in period 4
        /// is Final(ET).
        /// </summary>
        [Theory]
        [InlineData("status=\"In-Progress\" period=\"1\" minutes=\"29\" seconds=\"10\"", "", "30'", "In-Progress", "1", "0")]
        [InlineData("status=\"In-Progress\" period=\"2\" minutes=\"92\" seconds=\"30\"", "", "90'+3", "In-Progress", "1", "0")]
        [InlineData("status=\"In-Progress\" period=\"4\" minutes=\"121\" seconds=\"0\"", "", "120'+1", "In-Progress", "1", "0")]
        [InlineData("status=\"Half-Over\" period=\"1\"", "", "Half", "In-Progress", "1", "0")]
        [InlineData("status=\"In-Progress\" period=\"5\"", "<shootout>4</shootout>", "PK", "In-Progress", "1(4)", "0(3)")]
        [InlineData("status=\"Final\" period=\"5\"", "<shootout>4</shootout>", "Final(PK)", "Final", "1(4)", "0(3)")]
        [InlineData("status=\"Final\" period=\"4\"", "", "Final(ET)", "Final", "1", "0")]
        [InlineData("status=\"Final\" period=\"2\"", "", "Final", "Final", "1", "0")]
        public void SoccerClockAddedTimeAndPenaltyKicks(string gamestate, string vShootout, string status, string state, string vScore, string hScore)
        {
            // The home side gets a shootout of 3 only when the visitors have one, giving 0(3)
            // against the visitors' 1(4).
            string hShootout = vShootout.Length > 0 ? "<shootout>3</shootout>" : "";
            XMLParser.ParseXML(Feed.Soccer("epl", gamestate, "<linescore score=\"1\" shots=\"5\">" + vShootout + "</linescore>", "<linescore score=\"0\" shots=\"2\">" + hShootout + "</linescore>"));

            string[] stored = Stored();
            Assert.Equal(new[] { status, state, vScore, hScore }, new[] { stored[0], stored[2], stored[3], stored[4] });
            // The league code comes from the alias, epl, upper-cased to EPL.
            Assert.Equal("EPL", Db.Scalar("SELECT code FROM league"));
        }

        /// <summary>
        /// Top and Bottom become Top and Bot with the ordinal inning. A final in the 9th is plain
        /// Final, and a longer game adds the inning, as in Final(11). Double-header games show F
        /// with G and the game number, and an extra-inning one combines both, as in F(10/G1).
        /// </summary>
        [Theory]
        [InlineData("In-Progress", 3, "Top", "false", 0, "Top 3rd")]
        [InlineData("In-Progress", 11, "Bottom", "false", 0, "Bot 11th")]
        [InlineData("Final", 9, "Bottom", "false", 0, "Final")]
        [InlineData("Final", 11, "Bottom", "false", 0, "Final(11)")]
        [InlineData("Final", 9, "Bottom", "true", 2, "F(G2)")]
        [InlineData("Final", 10, "Top", "true", 1, "F(10/G1)")]
        public void BaseballInningsAndDoubleHeaders(string state, int inning, string division, string doubleHeader, int gameNumber, string status)
        {
            // Both double-header elements are always written. Only game number 2 is expected to
            // set doubleheadergame2 to True.
            string extra = string.Format("<double-header double-header=\"{0}\"/><double-header-game-number number=\"{1}\"/>", doubleHeader, gameNumber);
            XMLParser.ParseXML(Feed.Score("baseball-mlb-scores", "baseball-mlb-score",
                string.Format("status=\"{0}\" segment-number=\"{1}\" segment-division=\"{2}\" balls=\"2\" strikes=\"1\" outs=\"1\"", state, inning, division), extra,
                "<visiting-score type=\"runs\" number=\"4\"/><visiting-score type=\"hits\" number=\"8\"/>", "<home-score type=\"runs\" number=\"3\"/><home-score type=\"errors\" number=\"1\"/>"));

            string[] stored = Stored();
            Assert.Equal(status, stored[0]);
            // Runs, not hits or errors, become the stored scores: 4 for the visitors and 3 for the
            // home side.
            Assert.Equal(new[] { "4", "3" }, new[] { stored[3], stored[4] });
            Dictionary<string, string> tags = Db.Tags("score", Db.Scalar("SELECT ID FROM score"));
            // vhits and herrors come from the typed score lines, and balls comes from the
            // gamestate attribute.
            Assert.Equal(new[] { "8", "1", "2", (gameNumber == 2).ToString() }, new[] { tags["vhits"], tags["herrors"], tags["balls"], tags["doubleheadergame2"] });
        }
    }
}
