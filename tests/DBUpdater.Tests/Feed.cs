/*
 * Builds small XML score documents in the layout the parser reads, plus the begin and end markers
 * that wrap each document on the socket stream. Score and Soccer each assemble one game with a
 * game code, a start date and time, a game state and two teams. Doc then wraps that game in the
 * sports-statistics and sports-scores root elements, and Frame adds the status header and the end
 * marker.
 */
using System;

namespace DBUpdater.Tests
{
    /// <summary>
    /// Small score documents in the feed's layout, for the rules.
    /// </summary>
    static class Feed
    {
        /// <summary>
        /// The visiting team has id 1 and alias aaa, and the home team has id 2 and alias bbb. Each
        /// extra string goes inside its team element after the fixed children, which is where score
        /// lines are added.
        /// </summary>
        public static string Teams(string vExtra, string hExtra)
        {
            return "<visiting-team><team-code id=\"1\"/><team-name alias=\"aaa\" name=\"A\"/><team-city city=\"A City\"/>" + vExtra + "</visiting-team>" +
                   "<home-team><team-code id=\"2\"/><team-name alias=\"bbb\" name=\"B\"/><team-city city=\"B City\"/>" + hExtra + "</home-team>";
        }

        public static string Score(string league, string game, string gamestate, string extra = "", string vExtra = "", string hExtra = "", DateTime? start = null, long code = 1)
        {
            // With no start given, the game starts at 19:00 today. Soccer uses 15:00 instead.
            DateTime s = start ?? DateTime.Today.AddHours(19);
            return Doc(string.Format("<{0}><{1}><gamecode code=\"{2}\"/>{3}<gamestate {4}/>{5}{6}</{1}></{0}>",
                league, game, code, When(s), gamestate, extra, Teams(vExtra, hExtra)));
        }

        public static string Soccer(string alias, string gamestate, string vExtra = "", string hExtra = "", DateTime? start = null)
        {
            return Doc(string.Format("<league alias=\"{0}\"/><soccer-ifb-scores><ifb-score><gamecode code=\"1\"/>{1}<gamestate {2}/>" +
                "<visiting-team><team-info id=\"1\" alias=\"aaa\" name=\"A\" location=\"A City\"/>{3}</visiting-team>" +
                "<home-team><team-info id=\"2\" alias=\"bbb\" name=\"B\" location=\"B City\"/>{4}</home-team></ifb-score></soccer-ifb-scores>",
                alias, When(start ?? DateTime.Today.AddHours(15)), gamestate, vExtra, hExtra));
        }

        public static string Frame(string status, string xml)
        {
            // The header line ends in CRLF, but ##END follows the document directly with no line
            // break.
            return "##BEGIN " + status + "\r\n" + xml + "##END";
        }

        static string When(DateTime s)
        {
            return string.Format("<date year=\"{0}\" month=\"{1}\" date=\"{2}\"/><time hour=\"{3}\" minute=\"{4}\"/>", s.Year, s.Month, s.Day, s.Hour, s.Minute);
        }

        static string Doc(string scores)
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?><sports-statistics><sports-scores>" + scores + "</sports-scores></sports-statistics>";
        }
    }
}
