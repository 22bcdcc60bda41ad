/*
 * Turns sports-feed XML into records for games, odds, auto races, golf and tennis, and passes each
 * batch to a Globals.db update method. ReadStatusFormats must run first: it fills the static
 * template tables and listNth, and can override them from a pipe-separated file. ParseXML is the
 * entry point. It picks one reader from the child of the sports-statistics root, and ReadScores
 * then picks a sport reader from the first league element present. The soccer, football,
 * basketball, baseball and hockey readers build their display text by looking up a template and
 * replacing placeholders such as <n>, <nth>, <min> and <sec>. Errors are logged through ErrorLog
 * and never rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.IO;
using BLSoft;

namespace DBUpdater
{
    /// <summary>
    /// Every member is static, so the tables filled by ReadStatusFormats are shared by all ParseXML
    /// calls. The class has no instance state; only the nested StatusFormat is ever constructed.
    /// </summary>
    public class XMLParser
    {
        /// <summary>
        /// Holds NTH_MAX strings, one per segment number from 1 to 25. Readers look up listNth[k -
        /// 1] for segment k, so segment 1 reads entry 0. A segment of 0 or above 25 used this way
        /// throws ArgumentOutOfRangeException inside the reader's per-game catch, and that game is
        /// logged and left out.
        /// </summary>
        private static List<string> listNth = new List<string>();
        /// <summary>
        /// Pairs a long and a short display template. Readers fill the placeholders in both halves
        /// with string.Replace. For Game Start Format, an empty half turns off that half of the
        /// pregame start-time text.
        /// </summary>
        public class StatusFormat
        {
            public string formatLong = string.Empty;
            public string formatShort = string.Empty;
            public StatusFormat(string formatLong, string formatShort)
            {
                this.formatLong = formatLong;
                this.formatShort = formatShort;
            }
        }
        /// <summary>
        /// Templates shared by all game readers, keyed by a descriptive name. The keys Final,
        /// Suspended, Postponed, Cancelled and Delayed are also feed status strings, so the readers
        /// can index this table directly with game.state.
        /// </summary>
        private static Dictionary<string, StatusFormat> dictFormatStatus = new Dictionary<string, StatusFormat>();
        /// <summary>
        /// Soccer-only templates for penalty kicks, extra time and the running match minute. In
        /// these, &lt;min2&gt; receives the added minutes past a period's cap.
        /// </summary>
        private static Dictionary<string, StatusFormat> dictFormatStatusSoccer = new Dictionary<string, StatusFormat>();
        /// <summary>
        /// Hockey-only shootout templates, used when a non-postseason game reaches segment 5.
        /// </summary>
        private static Dictionary<string, StatusFormat> dictFormatStatusHockey = new Dictionary<string, StatusFormat>();
        /// <summary>
        /// Baseball-only inning and final templates. &lt;n&gt; is an inning number, or a game
        /// number in the double-header final, and &lt;m&gt; is a double-header game number.
        /// </summary>
        private static Dictionary<string, StatusFormat> dictFormatStatusBaseball = new Dictionary<string, StatusFormat>();

        /// <summary>
        /// Relative path, so the override file is looked up in the process's current working
        /// directory.
        /// </summary>
        private const string FORMAT_STATUS_FILE = "format.status";
        /// <summary>
        /// Sets both the size of listNth and how many values an nth line in the format file must
        /// supply after its tag.
        /// </summary>
        private const int NTH_MAX = 25;

        /// <summary>
        /// Must run once, before ParseXML. The readers index the dictionaries with keys that only
        /// exist after these Add calls, so parsing first throws KeyNotFoundException into each
        /// game's catch. A second call appends 25 more entries to listNth and then throws
        /// ArgumentException on the first duplicate Add, because the static collections are never
        /// cleared.
        /// </summary>
        public static void ReadStatusFormats()
        {
            // Builds entries 0 to 24 from Utilities.ThIt(1) to Utilities.ThIt(25), so entry k - 1
            // belongs to segment k.
            for (int index = 0; index < NTH_MAX; ++index)
                listNth.Add(Utilities.ThIt(index + 1));
            // Default templates. The file read below can only replace values for keys added here
            // and never adds new ones, so every key a reader looks up has to appear in this list.
            dictFormatStatus.Add("Final", new StatusFormat("Final", "F"));
            dictFormatStatus.Add("Halftime", new StatusFormat("Half", "H"));
            dictFormatStatus.Add("Suspended", new StatusFormat("Suspended", "SPD"));
            dictFormatStatus.Add("Postponed", new StatusFormat("Postponed", "PPD"));
            dictFormatStatus.Add("Cancelled", new StatusFormat("Cancelled", "CANC"));
            dictFormatStatus.Add("Delayed", new StatusFormat("Delayed", "DLY"));
            dictFormatStatus.Add("Final Overtime", new StatusFormat("Final(OT)", "F(OT)"));
            // The 2, 3, 4,... keys hold the templates for the second and later overtimes; each
            // reader fills <n> with an overtime count it computes from the segment number.
            dictFormatStatus.Add("Final Overtime 2, 3, 4,...", new StatusFormat("Final(<n>OT)", "F(<n>OT)"));
            dictFormatStatus.Add("Overtime", new StatusFormat("OT", "OT"));
            dictFormatStatus.Add("Overtime 2, 3, 4,...", new StatusFormat("<n>OT", "<n>OT"));
            // <nth> is filled from listNth, while <min> and <sec> are filled from the game clock
            // text.
            dictFormatStatus.Add("End of Period", new StatusFormat("End <nth>", "<nth>"));
            dictFormatStatus.Add("In Progress Period", new StatusFormat("<min>:<sec> <nth>", "<nth>"));
            dictFormatStatus.Add("End of Overtime", new StatusFormat("End OT", "OT"));
            dictFormatStatus.Add("End of Overtime 2, 3, 4,...", new StatusFormat("End <n>OT", "<n>OT"));
            dictFormatStatus.Add("In Progress Overtime", new StatusFormat("<min>:<sec> OT", "OT"));
            dictFormatStatus.Add("In Progress Overtime 2, 3, 4,...", new StatusFormat("<min>:<sec> <n>OT", "<n>OT"));
            dictFormatStatus.Add("Period", new StatusFormat("<nth>", "<nth>"));
            // A DateTime custom format string, not a placeholder template. Readers pass it to
            // gamestart.ToString, so a 19:05 start gives 7:05 followed by the current culture's PM
            // designator.
            dictFormatStatus.Add("Game Start Format", new StatusFormat("h:mmtt", "h:mmtt"));
            dictFormatStatusSoccer.Add("Penalty Kicks", new StatusFormat("PK", "PK"));
            dictFormatStatusSoccer.Add("Final Extra Time", new StatusFormat("Final(ET)", "F(ET)"));
            dictFormatStatusSoccer.Add("Final Penalty Kicks", new StatusFormat("Final(PK)", "F(PK)"));
            dictFormatStatusSoccer.Add("Clock", new StatusFormat("<min>'", "<min>'"));
            dictFormatStatusSoccer.Add("Clock with Added Time", new StatusFormat("<min>'+<min2>", "<min>'+<min2>"));
            dictFormatStatusHockey.Add("Shootout", new StatusFormat("SO", "SO"));
            dictFormatStatusHockey.Add("Final Shootout", new StatusFormat("Final(SO)", "F(SO)"));
            // In Final Double Header, <n> receives the double-header game number rather than an
            // inning count.
            dictFormatStatusBaseball.Add("Final Extra Innings", new StatusFormat("Final(<n>)", "F(<n>)"));
            dictFormatStatusBaseball.Add("Top Inning", new StatusFormat("Top <nth>", "Top <nth>"));
            dictFormatStatusBaseball.Add("Bottom Inning", new StatusFormat("Bot <nth>", "Bot <nth>"));
            dictFormatStatusBaseball.Add("Final Double Header", new StatusFormat("F(G<n>)", "F(G<n>)"));
            dictFormatStatusBaseball.Add("Final Extra Innings Double Header", new StatusFormat("F(<n>/G<m>)", "F(<n>/G<m>)"));
            // Without the override file, the defaults above stay in force and the method returns
            // without logging.
            if (!File.Exists(FORMAT_STATUS_FILE))
                return;
            // Each line has the form Sport|Key|Long|Short; for example, Defaults|Final|Final|FIN
            // replaces only the short Final text. A line with fewer than four fields throws
            // IndexOutOfRangeException, which this method does not catch, so later lines are not
            // read.
            foreach (string line in File.ReadAllLines(FORMAT_STATUS_FILE))
            {
                // Splits on the pipe character only, with no trimming. A key with a stray space
                // matches no entry and is ignored.
                string[] fields = line.Split('|');
                // A first field that matches none of the cases is ignored, as is a key the
                // matching table does not already hold. In both cases the default stays in place.
                switch (fields[0])
                {
                    case "Baseball":
                        // ContainsKey limits each override to keys added above; a matching line
                        // replaces the whole long and short pair.
                        if (dictFormatStatusBaseball.ContainsKey(fields[1]))
                        {
                            dictFormatStatusBaseball[fields[1]] = new StatusFormat(fields[2], fields[3]);
                            break;
                        }
                        break;
                    case "Defaults":
                        if (dictFormatStatus.ContainsKey(fields[1]))
                        {
                            dictFormatStatus[fields[1]] = new StatusFormat(fields[2], fields[3]);
                            break;
                        }
                        break;
                    case "Hockey":
                        if (dictFormatStatusHockey.ContainsKey(fields[1]))
                        {
                            dictFormatStatusHockey[fields[1]] = new StatusFormat(fields[2], fields[3]);
                            break;
                        }
                        break;
                    case "Soccer":
                        if (dictFormatStatusSoccer.ContainsKey(fields[1]))
                        {
                            dictFormatStatusSoccer[fields[1]] = new StatusFormat(fields[2], fields[3]);
                            break;
                        }
                        break;
                    // An nth line must carry 25 values after the tag, as nth|v1|...|v25. With
                    // fewer values the loop throws partway through, and the entries already
                    // replaced keep their new values. Extra fields are ignored.
                    case "nth":
                        for (int index = 0; index < NTH_MAX; ++index)
                            listNth[index] = fields[index + 1];
                        break;
                }
            }
        }

        /// <summary>
        /// Parses one feed document and dispatches on the first child found under
        /// sports-statistics, checked in the order scores, odds, races, results. Only that one
        /// branch runs, so a document holding both scores and odds is read as scores only.
        /// Malformed XML, or a missing element on a branch's path, surfaces as an exception that is
        /// logged here.
        /// </summary>
        public static void ParseXML(string xml)
        {
            try
            {
                // XDocument.Parse throws XmlException for malformed input, which lands in the
                // catch at the end of this method. Element lookups below match names
                // case-sensitively.
                XDocument doc = XDocument.Parse(xml);

                // A document without a sports-statistics root is ignored without any log entry.
                if (doc.Element("sports-statistics") != null)
                {
                    var xScores = doc.Element("sports-statistics").Element("sports-scores");
                    if (xScores != null)
                    {
                        // A golf tournament inside sports-scores takes precedence over the league
                        // checks made by ReadScores.
                        if (xScores.Element("golf-tournament") != null)
                        {
                            ReadGolf(xScores.Element("golf-tournament"));
                        }
                        else
                        {
                            ReadScores(xScores);
                        }
                    }
                    else
                    {
                        XElement xODDS = doc.Element("sports-statistics").Element("sports-odds");
                        if (xODDS != null)
                        {
                            // Odds documents are dropped when Globals.readOdds is false. There is
                            // no fallthrough to the race or results branches.
                            if (Globals.readOdds)
                                ReadOdds(xODDS);
                        }
                        else
                        {
                            XElement xracing = doc.Element("sports-statistics").Element("sports-races");
                            if (xracing != null)
                            {
                                ReadAutoRacing(xracing);
                            }
                            else
                            {
                                XElement xresult = doc.Element("sports-statistics").Element("sports-results");
                                if (xresult != null)
                                {
                                    // Results documents other than tennis are ignored. The
                                    // organization name comes from a sibling of tennis-scores, and
                                    // a missing organization element throws into the catch below.
                                    var xTennis = xresult.Element("tennis-scores");
                                    if (xTennis != null)
                                    {
                                        ReadTennis((string)xresult.Element("organization").Attribute("name"), xTennis);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex) { ErrorLog.Log(ErrorLogType.Error, "ParseXML(): " + ex.Message); }
        }
        /// <summary>
        /// Builds one Golf record with one Golfer per golfer-results element and passes it to
        /// Globals.db.UpdateGolf. A tournament whose scoring-system id is not 1 is skipped. A
        /// missing scoring-system element or id attribute throws, so the error is logged and
        /// nothing is saved.
        /// </summary>
        private static void ReadGolf(XElement xGolf)
        {
            try
            {
                if ((int)xGolf.Element("scoring-system").Attribute("id") != 1)
                    return;
                // These tournament fields are required, and any missing element throws to the
                // outer catch. round starts empty so that the golfer loop can tell no current
                // round was given.
                var golfTournament = new Golf()
                {
                    organization = (string)xGolf.Element("association").Attribute("name"),
                    tournament = (string)xGolf.Element("tournament").Attribute("name"),
                    tournamentShort = (string)xGolf.Element("tournament").Attribute("display-name"),
                    status = (string)xGolf.Element("status").Attribute("status"),
                    rounds = (int)xGolf.Element("rounds").Attribute("rounds"),
                    round = string.Empty,
                };

                // When the current-round element is present, it names the tournament round.
                // Otherwise the first golfer with a non-empty round supplies it in the loop below.
                if (xGolf.Element("current-round") != null)
                    golfTournament.round = (string)xGolf.Element("current-round").Attribute("round");

                // Descendants finds golfer-results at any depth under the tournament element, in
                // document order.
                foreach (var xGolfer in xGolf.Descendants("golfer-results"))
                {
                    // madeCut is false only for the exact text false; a missing made attribute
                    // casts to null and counts as made. A missing golfer-one, cut, round or
                    // golfer-status element throws out of the loop, so one incomplete golfer stops
                    // the whole tournament update.
                    var golfer = new Golfer()
                    {
                        id = (int)xGolfer.Element("golfer-one").Attribute("id"),
                        fname = (string)xGolfer.Element("golfer-one").Attribute("first-name"),
                        lname = (string)xGolfer.Element("golfer-one").Attribute("last-name"),
                        country = (string)xGolfer.Element("golfer-one").Attribute("country"),
                        madeCut = ((string)xGolfer.Element("cut").Attribute("made")) == "false" ? false : true,
                        currentHole = (string)xGolfer.Element("round").Attribute("hole"),
                        status = (string)xGolfer.Element("golfer-status").Attribute("status"),
                        round = (string)xGolfer.Element("round").Attribute("round"),
                    };
                    // Takes the round from the first golfer that has one, and only while no round
                    // is known; later golfers cannot change it.
                    if ((golfTournament.round.Length == 0) &&
                        (golfer.round.Length > 0))
                    {
                        golfTournament.round = golfer.round;
                    }
                    // A golfer whose status is Round Over or Final gets an empty current hole.
                    if ((golfer.status == "Round Over") ||
                        (golfer.status == "Final"))
                    {
                        golfer.currentHole = string.Empty;
                    }

                    // score and place are required. A missing element here throws before the
                    // optional block below and ends the whole tournament update.
                    golfer.score = (string)xGolfer.Element("score").Attribute("total");
                    golfer.place = (string)xGolfer.Element("place").Attribute("golfer-one");

                    // The tie marker and playoff flag are optional, and the empty catch lets a
                    // missing playoff element leave playoff at its default. The tie check runs
                    // first, so a place of 3 with golfer-one-tied true still becomes T3 when the
                    // playoff element is absent.
                    try
                    {
                        if ((string)xGolfer.Element("place").Attribute("golfer-one-tied") == "true")
                            golfer.place = "T" + golfer.place;
                        golfer.playoff = ((string)xGolfer.Element("playoff").Attribute("playoff") == "true") ? true : false;
                    }
                    catch { }
                    // Each usable round overwrites currentRoundScore, so the last such round in
                    // document order wins. A missing rounds element throws and ends the tournament
                    // update.
                    foreach (XElement xRound in xGolfer.Element("rounds").Descendants("round"))
                    {
                        try
                        {
                            // A round with no tee-time-date supplies only its score. A round with
                            // one also sets teeTime, but only when the year is non-empty.
                            if (xRound.Element("tee-time-date") == null)
                            {
                                golfer.currentRoundScore = (string)xRound.Attribute("score");
                            }
                            else
                            {
                                // An empty year skips the round. A missing year attribute casts to
                                // null, passes this test, and the int cast then throws into the
                                // empty catch, so that round is skipped as well.
                                if ((string)xRound.Element("tee-time-date").Attribute("year") != "")
                                {
                                    var year = (int)xRound.Element("tee-time-date").Attribute("year");
                                    var month = (int)xRound.Element("tee-time-date").Attribute("month");
                                    var date = (int)xRound.Element("tee-time-date").Attribute("date");
                                    var hour = (int)xRound.Element("tee-time-time").Attribute("hour");
                                    var min = (int)xRound.Element("tee-time-time").Attribute("minute");
                                    // Built with seconds fixed at zero and no time-zone kind.
                                    // Out-of-range parts, such as month 13, throw, and the catch
                                    // skips that round.
                                    golfer.teeTime = new DateTime(year, month, date, hour, min, 0);
                                    golfer.currentRoundScore = (string)xRound.Attribute("score");
                                }
                            }
                        }
                        catch { }
                    }
                    golfTournament.golfers.Add(golfer);
                }
                // All golfers are sent together with the tournament in one call.
                Globals.db.UpdateGolf(golfTournament);
            }
            catch (Exception ex)
            {
                ErrorLog.Log("ReadGolf(): " + ex.Message);
            }
        }
        /// <summary>
        /// Maps the season description to a stored series name and to the element names used for
        /// that series. It then reads one race with its drivers and sends it to
        /// Globals.db.UpdateAutoRacing. Any season not in the chain returns without logging or
        /// saving.
        /// </summary>
        private static void ReadAutoRacing(XElement xAutoracing)
        {
            try
            {
                // Both node names stay empty only on the early-return path, so every later Element
                // lookup uses a name set by one of the four branches.
                string driverNode = string.Empty;
                string raceNode = string.Empty;
                AutoRacing race = new AutoRacing()
                {
                    name = (string)xAutoracing.Element("season").Attribute("description"),
                };
                // The descriptions are exact, case-sensitive matches. In three of the four
                // branches the stored name differs from the feed text.
                if (race.name == "Formula One World Championship")
                {
                    race.name = "F1";
                    raceNode = "form1-race";
                    driverNode = "form1-race-driver";
                }
                else if (race.name == "NASCAR Cup Series")
                {
                    race.name = "NASCAR Cup Series";
                    raceNode = "nascar-race";
                    driverNode = "nascar-race-driver";
                }
                else if (race.name == "XFINITY Series")
                {
                    race.name = "NASCAR Xfinity Series";
                    raceNode = "nascar-2-race";
                    driverNode = "nascar-2-race-driver";
                }
                else if (race.name == "NTT IndyCar Series")
                {
                    race.name = "Indy Racing League";
                    raceNode = "irl-race";
                    driverNode = "irl-race-driver";
                }
                else
                {
                    return;
                }

                // Only the first race element with the chosen name is read. A missing race,
                // status, date or time element throws, and nothing is saved for this document.
                var xRace = xAutoracing.Element(raceNode);
                race.race = (string)xRace.Element("race").Attribute("name");
                race.status = (string)xRace.Element("status").Attribute("status");
                // The start time comes from separate date and time elements, with seconds fixed at
                // zero.
                race.raceStart = new DateTime(
                    (int)xRace.Element("date").Attribute("year"),
                    (int)xRace.Element("date").Attribute("month"),
                    (int)xRace.Element("date").Attribute("date"),
                    (int)xRace.Element("time").Attribute("hour"),
                    (int)xRace.Element("time").Attribute("minute"),
                    0);
                // Kilometres take precedence over miles, and both land in the same distance field
                // with no unit recorded. For example, an empty kilometers value with miles 400
                // gives a distance of 400. When both are empty, distance keeps its prior value.
                var kilometers = (string)xRace.Element("distance").Attribute("kilometers");
                var miles = (string)xRace.Element("distance").Attribute("miles");
                if (kilometers.Length > 0)
                {
                    race.distance = (double)xRace.Element("distance").Attribute("kilometers");
                }
                else if (miles.Length > 0)
                {
                    race.distance = (double)xRace.Element("distance").Attribute("miles");
                }
                // laps and laps-completed must cast to int; an empty or missing value throws and
                // the race is not saved.
                race.laps = (int)xRace.Element("distance").Attribute("laps");
                race.lapsCompleted = (int)xRace.Element("laps-completed").Attribute("laps");

                // Drivers are read from any depth under the race element. There is no per-driver
                // catch, so one driver missing a required element stops the whole race update.
                foreach (var xDriver in xRace.Descendants(driverNode))
                {
                    Driver driver = new Driver()
                    {
                        id = (int)xDriver.Element("driver-code").Attribute("id"),
                        fname = (string)xDriver.Element("driver-name").Attribute("first-name"),
                        lname = (string)xDriver.Element("driver-name").Attribute("last-name"),
                        carMake = (string)xDriver.Element("car").Attribute("make"),
                        carNumber = (string)xDriver.Element("car").Attribute("display-number"),
                        polePosition = (string)xDriver.Element("starting-position").Attribute("position"),
                        position = (string)xDriver.Element("position").Attribute("position"),
                    };
                    race.drivers.Add(driver);
                }
                // The race and all its drivers are sent in a single call.
                Globals.db.UpdateAutoRacing(race);
            }
            catch (Exception ex)
            {
                ErrorLog.Log(ErrorLogType.Error, "ReadAutoRacing(): " + ex.Message);
            }
        }
        /// <summary>
        /// Collects the matches of one tournament and sends them to Globals.db.UpdateTennis in one
        /// call. Each match is parsed inside its own try, so a malformed match is logged and left
        /// out while the rest are still saved.
        /// </summary>
        private static void ReadTennis(string organization, XElement xTennis)
        {
            try
            {
                // The tournament element is required. A missing one throws into the outer catch,
                // and nothing is saved.
                Tennis data = new Tennis()
                {
                    organization = organization,
                    tournament = (string)xTennis.Element("tournament").Attribute("name"),
                    tournamentShort = (string)xTennis.Element("tournament").Attribute("short-name"),
                };

                foreach (XElement xTennisScore in xTennis.Descendants("tennis-score"))
                {
                    try
                    {
                        // The start time, status and match-id are required. A missing one throws
                        // into the per-match catch, and the match is left out.
                        var match = new Match()
                        {
                            gamestart = new DateTime(
                            (int)xTennisScore.Element("date").Attribute("year"),
                            (int)xTennisScore.Element("date").Attribute("month"),
                            (int)xTennisScore.Element("date").Attribute("date"),
                            (int)xTennisScore.Element("time").Attribute("hour"),
                            (int)xTennisScore.Element("time").Attribute("minute"),
                            0),
                            status = (string)xTennisScore.Element("gamestate").Attribute("status"),
                            gamecode = (long)xTennisScore.Element("gamecode").Attribute("match-id"),
                        };

                        // The round attribute is optional. When it is present but not numeric,
                        // TryParse writes 0 into match.round.
                        if (xTennisScore.Element("round").Attribute("round") != null)
                            int.TryParse((string)xTennisScore.Element("round").Attribute("round"), out match.round);

                        match.roundname = (string)xTennisScore.Element("round").Attribute("round-name");

                        // The ids are read as strings first because casting an empty attribute to
                        // long throws FormatException. Matches with an empty id on either side are
                        // skipped without logging.
                        var t1id = (string)xTennisScore.Element("player-one").Attribute("player-id");
                        var t2id = (string)xTennisScore.Element("player-two").Attribute("player-id");
                        if ((t1id.Length == 0) || (t2id.Length == 0))
                            continue;
                        // The long cast comes only after the emptiness check. Non-numeric text
                        // still throws into the per-match catch.
                        match.t1id = (long)xTennisScore.Element("player-one").Attribute("player-id");
                        match.t1seed = (string)xTennisScore.Element("player-one").Attribute("seed");
                        match.t1p1fname = (string)xTennisScore.Element("player-one").Attribute("first-name");
                        match.t1p1lname = (string)xTennisScore.Element("player-one").Attribute("last-name");
                        match.t1p1gender = (string)xTennisScore.Element("player-one").Attribute("gender");

                        match.t2id = (long)xTennisScore.Element("player-two").Attribute("player-id");
                        match.t2seed = (string)xTennisScore.Element("player-two").Attribute("seed");
                        match.t2p1fname = (string)xTennisScore.Element("player-two").Attribute("first-name");
                        match.t2p1lname = (string)xTennisScore.Element("player-two").Attribute("last-name");
                        match.t2p1gender = (string)xTennisScore.Element("player-two").Attribute("gender");

                        // The winner is decided only when win-id is non-empty. t2won is the
                        // negation of t1won, so any win-id other than player one's id marks player
                        // two. With an empty win-id, both flags keep their defaults.
                        if ((string)xTennisScore.Element("result").Attribute("win-id") != "")
                        {
                            match.t1won = (long)xTennisScore.Element("result").Attribute("win-id") == match.t1id;
                            match.t2won = !match.t1won;
                        }

                        // Each linescore belongs to one player by player-id. A linescore with
                        // player one's id fills the t1 fields, and every other id fills the t2
                        // fields.
                        foreach (XElement xTennisLineScore in xTennisScore.Descendants("linescore"))
                        {
                            var id = (long)xTennisLineScore.Attribute("player-id");
                            // Sets 1 to 5 map to separate fields, and any other set number is
                            // ignored. A tie-break is appended in parentheses, so 7 games with
                            // tie-break 5 gives 7(5); an empty tie-break leaves just the games
                            // count.
                            foreach (XElement xSetScore in xTennisLineScore.Descendants("set"))
                            {
                                var set = (int)xSetScore.Attribute("set");
                                var score = (string)xSetScore.Attribute("games");
                                var tiebreak = (string)xSetScore.Attribute("tie-break");
                                if (id == match.t1id)
                                {
                                    switch (set)
                                    {
                                        case 1:
                                            {
                                                match.t1set1 = (tiebreak.Length == 0) ? score : score + "(" + tiebreak + ")";
                                                break;
                                            }
                                        case 2:
                                            {
                                                match.t1set2 = (tiebreak.Length == 0) ? score : score + "(" + tiebreak + ")";
                                                break;
                                            }
                                        case 3:
                                            {
                                                match.t1set3 = (tiebreak.Length == 0) ? score : score + "(" + tiebreak + ")";
                                                break;
                                            }
                                        case 4:
                                            {
                                                match.t1set4 = (tiebreak.Length == 0) ? score : score + "(" + tiebreak + ")";
                                                break;
                                            }
                                        case 5:
                                            {
                                                match.t1set5 = (tiebreak.Length == 0) ? score : score + "(" + tiebreak + ")";
                                                break;
                                            }
                                    }
                                }
                                else
                                {
                                    switch (set)
                                    {
                                        case 1:
                                            {
                                                match.t2set1 = (tiebreak.Length == 0) ? score : score + "(" + tiebreak + ")";
                                                break;
                                            }
                                        case 2:
                                            {
                                                match.t2set2 = (tiebreak.Length == 0) ? score : score + "(" + tiebreak + ")";
                                                break;
                                            }
                                        case 3:
                                            {
                                                match.t2set3 = (tiebreak.Length == 0) ? score : score + "(" + tiebreak + ")";
                                                break;
                                            }
                                        case 4:
                                            {
                                                match.t2set4 = (tiebreak.Length == 0) ? score : score + "(" + tiebreak + ")";
                                                break;
                                            }
                                        case 5:
                                            {
                                                match.t2set5 = (tiebreak.Length == 0) ? score : score + "(" + tiebreak + ")";
                                                break;
                                            }
                                    }
                                }
                            }
                        }
                        // Reached only when nothing above threw or skipped the match.
                        data.matches.Add(match);
                    }
                    catch (Exception ex)
                    {
                        ErrorLog.Log(ErrorLogType.Error, "ReadTennis(): " + ex.Message);
                    }
                }
                // Sent once for the tournament, after every match has been tried.
                Globals.db.UpdateTennis(data);
            }
            catch (Exception ex)
            {
                ErrorLog.Log(ErrorLogType.Error, "ReadTennis(): " + ex.Message);
            }
        }

        /// <summary>
        /// Picks one reader by the first league element found among the direct children of
        /// sports-scores, in the order checked below. A document with several league elements is
        /// read only for the first match, and a document with none is ignored. Three tags share the
        /// football reader and three share the basketball reader; the tag passed along selects the
        /// element names they query.
        /// </summary>
        private static void ReadScores(XElement xScores)
        {
            try
            {
                // The order of these checks decides which league wins when more than one is
                // present.
                if (xScores.Element("nfl-scores") != null)
                    ReadFootballScores(xScores, "NFL");
                else if (xScores.Element("nhl-scores") != null)
                    ReadHockeyScores(xScores);
                else if (xScores.Element("nba-scores") != null)
                    ReadBasketballScores(xScores, "NBA");
                else if (xScores.Element("wnba-scores") != null)
                    ReadBasketballScores(xScores, "WNBA");
                else if (xScores.Element("baseball-mlb-scores") != null)
                    ReadBaseballScores(xScores);
                else if (xScores.Element("cbk-scores") != null)
                    ReadBasketballScores(xScores, "CBK");
                else if (xScores.Element("cfb-scores") != null)
                    ReadFootballScores(xScores, "CFB");
                else if (xScores.Element("cfl-scores") != null)
                    ReadFootballScores(xScores, "CFL");
                else if (xScores.Element("soccer-ifb-scores") != null)
                    ReadSoccerScores(xScores);
            }
            catch (Exception ex)
            {
                ErrorLog.Log(ErrorLogType.Error, "ReadScores(): " + ex.Message);
            }
        }

        /// <summary>
        /// Reads every ifb-score element into a Game tagged with the upper-cased league alias, then
        /// sends the list to Globals.db.UpdateGames. The step counter goes into the per-game log
        /// message, so a failure can be traced to the section that was running: start time,
        /// visitor, home, status or clock.
        /// </summary>
        private static void ReadSoccerScores(XElement xScores)
        {
            try
            {
                // A missing league element or alias throws here, and no soccer games from this
                // document are saved.
                string leagueName = (string)xScores.Element("league").Attribute("alias");
                leagueName = leagueName.ToUpper();
                // The query is lazy, and Count() below runs this projection over every game. A
                // failing cast or Element chain in any one game therefore reaches the outer catch
                // and drops the whole batch before the per-game try is entered. The foreach then
                // evaluates the projection a second time.
                var qgames = from item in xScores.Descendants("ifb-score")
                             select new
                             {
                                 gamecode = (long)item.Element("gamecode").Attribute("code"),
                                 date = item.Element("date"),
                                 time = item.Element("time"),
                                 gamestate = item.Element("gamestate"),
                                 vteamID = (int)item.Element("visiting-team").Element("team-info").Attribute("id"),
                                 vtricode = (string)item.Element("visiting-team").Element("team-info").Attribute("alias"),
                                 vnickname = (string)item.Element("visiting-team").Element("team-info").Attribute("name"),
                                 vcity = (string)item.Element("visiting-team").Element("team-info").Attribute("location"),
                                 vrecord = item.Element("visiting-team").Element("record"),
                                 visitor = item.Element("visiting-team"),
                                 hteamID = (int)item.Element("home-team").Element("team-info").Attribute("id"),
                                 htricode = (string)item.Element("home-team").Element("team-info").Attribute("alias"),
                                 hnickname = (string)item.Element("home-team").Element("team-info").Attribute("name"),
                                 hcity = (string)item.Element("home-team").Element("team-info").Attribute("location"),
                                 hrecord = item.Element("home-team").Element("record"),
                                 home = item.Element("home-team"),
                             };
                // An empty feed makes no UpdateGames call at all, rather than an update with an
                // empty list.
                if (qgames.Count() == 0)
                    return;

                var soccer = new List<Game>();
                foreach (var item in qgames)
                {
                    // Advanced at the start of each section, so the log message names the last
                    // section that began before an exception.
                    var step = 1;
                    try
                    {
                        // The sport string is fixed as soccer, and the league comes from the alias
                        // read above.
                        var game = new Game(leagueName, "soccer");
                        var isPenaltyKicks = false;

                        game.datafeedId = item.gamecode;
                        // The start time is set only when all five parts parse. Otherwise
                        // gamestart keeps its prior value, and the pregame text is formatted from
                        // that value.
                        int year; int month; int day; int hour; int minute;
                        if (int.TryParse((string)item.date.Attribute("year"), out year) &&
                            int.TryParse((string)item.date.Attribute("month"), out month) &&
                            int.TryParse((string)item.date.Attribute("date"), out day) &&
                            int.TryParse((string)item.time.Attribute("hour"), out hour) &&
                            int.TryParse((string)item.time.Attribute("minute"), out minute))
                        {
                            game.gamestart = new DateTime(year, month, day, hour, minute, 0);
                        }

                        step = 2;
                        game.vTeamID = item.vteamID;
                        // A missing alias is null in the projection, so ToUpper throws and the
                        // game is logged with step 2.
                        game.vTeam = item.vtricode.ToUpper();
                        game.vNickname = item.vnickname;
                        game.vCity = item.vcity;
                        // Score and shots are read only when the visitor has a linescore.
                        // isPenaltyKicks depends on the visitor's linescore alone. With score 1
                        // and a shootout of 4, the visitor's score becomes 1(4).
                        if (item.visitor.Element("linescore") != null)
                        {
                            game.vScore = (string)item.visitor.Element("linescore").Attribute("score");
                            game.vshots = (string)item.visitor.Element("linescore").Attribute("shots");
                            isPenaltyKicks = item.visitor.Element("linescore").Element("shootout") != null;
                            if (isPenaltyKicks)
                            {
                                var pk = (int)item.visitor.Element("linescore").Element("shootout");
                                game.vScore = string.Format("{0}({1})", game.vScore, pk);
                            }
                        }
                        // Soccer records are formatted wins-ties-losses, so 10 wins, 3 ties and 5
                        // losses give 10-3-5. A record element that lacks any of the three
                        // attributes throws into the per-game catch.
                        if (item.vrecord != null)
                            game.vRecord = string.Format("{0}-{1}-{2}", (int)item.vrecord.Attribute("wins"), (int)item.vrecord.Attribute("ties"), (int)item.vrecord.Attribute("losses"));
                        step = 3;
                        game.hTeamID = item.hteamID;
                        game.hTeam = item.htricode.ToUpper();
                        game.hNickname = item.hnickname;
                        game.hCity = item.hcity;
                        if (item.home.Element("linescore") != null)
                        {
                            game.hScore = (string)item.home.Element("linescore").Attribute("score");
                            game.hshots = (string)item.home.Element("linescore").Attribute("shots");
                            // The home shootout count is appended only when the visitor's
                            // linescore had one. It must then also be present on the home
                            // linescore, or the int cast throws.
                            if (isPenaltyKicks)
                            {
                                var pk = (int)item.home.Element("linescore").Element("shootout");
                                game.hScore = string.Format("{0}({1})", game.hScore, pk);
                            }
                        }
                        if (item.hrecord != null)
                            game.hRecord = string.Format("{0}-{1}-{2}", (int)item.hrecord.Attribute("wins"), (int)item.hrecord.Attribute("ties"), (int)item.hrecord.Attribute("losses"));

                        // The raw feed status. The code below may rewrite it, and later sections
                        // test the rewritten value.
                        game.state = (string)item.gamestate.Attribute("status");
                        step = 4;
                        var periodNumber = 0;
                        // periodNumber stays 0 when the period is missing. Period 0 matches none
                        // of the clock cases below, so an in-progress game then keeps the raw state
                        // as its status.
                        if (int.TryParse((string)item.gamestate.Attribute("period"), out periodNumber))
                        {
                            game.period = periodNumber.ToString();
                        }
                        // Half-Over is stored as In-Progress with the Halftime pair. The clock
                        // section below then leaves that text in place.
                        if (game.state == "Half-Over")
                        {
                            game.state = "In-Progress";
                            game.status = dictFormatStatus["Halftime"].formatLong;
                            game.statusShort = dictFormatStatus["Halftime"].formatShort;

                        }
                        else if (game.state == "Pre-Game")
                        {
                            // Pre-Game becomes Pregame in both state and status, and both scores
                            // are cleared. Each half of Game Start Format is applied separately,
                            // so an empty long format keeps the text Pregame, while a non-empty
                            // short one still sets statusShort.
                            game.state = game.status = "Pregame";
                            game.hScore = game.vScore = string.Empty;
                            if (dictFormatStatus["Game Start Format"].formatLong.Length > 0)
                                game.status = game.gamestart.ToString(dictFormatStatus["Game Start Format"].formatLong);
                            if (dictFormatStatus["Game Start Format"].formatShort.Length > 0)
                                game.statusShort = game.gamestart.ToString(dictFormatStatus["Game Start Format"].formatShort);
                        }
                        else
                        {
                            // Every other state starts with its raw text as status. Only these
                            // five, whose names are also keys of dictFormatStatus, are replaced
                            // with the table's pair; statusShort stays unset for the rest unless a
                            // later section fills it.
                            game.status = game.state;
                            switch (game.state)
                            {
                                case "Suspended":
                                case "Postponed":
                                case "Cancelled":
                                case "Delayed":
                                case "Final":
                                    {
                                        game.status = dictFormatStatus[game.state].formatLong;
                                        game.statusShort = dictFormatStatus[game.state].formatShort;
                                        break;
                                    }
                            }
                        }
                        step = 5;
                        // Only live games get clock text. This section overwrites what the status
                        // switch left, which for In-Progress is the raw state.
                        if (game.state == "In-Progress")
                        {
                            // Skips the clock text while the halftime text is in place. The check
                            // compares against Half, the default long Halftime format.
                            if (game.status != "Half")
                            {
                                if (isPenaltyKicks)
                                {
                                    // During a shootout the match minute is not shown, and the PK
                                    // pair is used instead.
                                    game.status = dictFormatStatusSoccer["Penalty Kicks"].formatLong;
                                    game.statusShort = dictFormatStatusSoccer["Penalty Kicks"].formatShort;
                                }
                                else
                                {
                                    // Minutes and seconds default to 0 when missing or
                                    // non-numeric.
                                    var min = 0;
                                    var sec = 0;
                                    int.TryParse((string)item.gamestate.Attribute("minutes"), out min);
                                    int.TryParse((string)item.gamestate.Attribute("seconds"), out sec);
                                    // Rounds up to the minute in progress: 44 minutes 30 seconds
                                    // gives 45, while 44 minutes 0 seconds stays 44.
                                    int minS = (sec > 0) ? min + 1 : min;

                                    // Each period has a cap: 45, 90, 105 or 120 minutes. Past the
                                    // cap, the text shows the cap plus the extra minutes. In
                                    // period 1, 46 minutes 10 seconds gives minS 47 and the
                                    // default text 45'+2; at 38 minutes it is 38'. Periods above 4
                                    // match no case either.
                                    switch (periodNumber)
                                    {
                                        case 1:
                                            {
                                                if (minS > 45)
                                                {
                                                    // <min> is replaced before <min2>. The tokens do not
                                                    // overlap, because <min> needs the closing bracket
                                                    // directly after min.
                                                    game.status = dictFormatStatusSoccer["Clock with Added Time"].formatLong.Replace("<min>", "45");
                                                    game.statusShort = dictFormatStatusSoccer["Clock with Added Time"].formatShort.Replace("<min>", "45");
                                                    game.status = game.status.Replace("<min2>", (minS - 45).ToString());
                                                    game.statusShort = game.statusShort.Replace("<min2>", (minS - 45).ToString());
                                                }
                                                else
                                                {
                                                    game.status = dictFormatStatusSoccer["Clock"].formatLong.Replace("<min>", minS.ToString());
                                                    game.statusShort = dictFormatStatusSoccer["Clock"].formatShort.Replace("<min>", minS.ToString());
                                                }
                                                break;
                                            }
                                        case 2:
                                            {
                                                // The second period caps at 90, so 92 minutes into
                                                // the match shows 90'+2.
                                                if (minS > 90)
                                                {
                                                    game.status = dictFormatStatusSoccer["Clock with Added Time"].formatLong.Replace("<min>", "90");
                                                    game.statusShort = dictFormatStatusSoccer["Clock with Added Time"].formatShort.Replace("<min>", "90");
                                                    game.status = game.status.Replace("<min2>", (minS - 90).ToString());
                                                    game.statusShort = game.statusShort.Replace("<min2>", (minS - 90).ToString());
                                                }
                                                else
                                                {
                                                    game.status = dictFormatStatusSoccer["Clock"].formatLong.Replace("<min>", minS.ToString());
                                                    game.statusShort = dictFormatStatusSoccer["Clock"].formatShort.Replace("<min>", minS.ToString());
                                                }
                                                break;
                                            }
                                        case 3:
                                            {
                                                // The third period caps at 105, so 107 minutes shows
                                                // 105'+2 and 100 minutes shows 100'.
                                                if (minS > 105)
                                                {
                                                    game.status = dictFormatStatusSoccer["Clock with Added Time"].formatLong.Replace("<min>", "105");
                                                    game.statusShort = dictFormatStatusSoccer["Clock with Added Time"].formatShort.Replace("<min>", "105");
                                                    game.status = game.status.Replace("<min2>", (minS - 105).ToString());
                                                    game.statusShort = game.statusShort.Replace("<min2>", (minS - 105).ToString());
                                                }
                                                else
                                                {
                                                    game.status = dictFormatStatusSoccer["Clock"].formatLong.Replace("<min>", minS.ToString());
                                                    game.statusShort = dictFormatStatusSoccer["Clock"].formatShort.Replace("<min>", minS.ToString());
                                                }
                                                break;
                                            }
                                        case 4:
                                            {
                                                // The fourth period caps at 120.
                                                if (minS > 120)
                                                {
                                                    game.status = dictFormatStatusSoccer["Clock with Added Time"].formatLong.Replace("<min>", "120");
                                                    game.statusShort = dictFormatStatusSoccer["Clock with Added Time"].formatShort.Replace("<min>", "120");
                                                    game.status = game.status.Replace("<min2>", (minS - 120).ToString());
                                                    game.statusShort = game.statusShort.Replace("<min2>", (minS - 120).ToString());
                                                }
                                                else
                                                {
                                                    game.status = dictFormatStatusSoccer["Clock"].formatLong.Replace("<min>", minS.ToString());
                                                    game.statusShort = dictFormatStatusSoccer["Clock"].formatShort.Replace("<min>", minS.ToString());
                                                }
                                                break;
                                            }
                                    }
                                }
                            }
                        }
                        else if (game.state == "Final")
                        {
                            if (isPenaltyKicks)
                            {
                                game.status = dictFormatStatusSoccer["Final Penalty Kicks"].formatLong;
                                game.statusShort = dictFormatStatusSoccer["Final Penalty Kicks"].formatShort;
                            }
                            else if (periodNumber > 2)
                            {
                                game.status = dictFormatStatusSoccer["Final Extra Time"].formatLong;
                                game.statusShort = dictFormatStatusSoccer["Final Extra Time"].formatShort;
                            }
                        }
                        soccer.Add(game);
                    }
                    catch (Exception ex) { ErrorLog.Log(ErrorLogType.Error, string.Format("ReadSoccerScores(): Step: {0}, {1}", step, ex.Message)); }
                }
                // Games that threw are absent from the list; the rest are sent in one call.
                Globals.db.UpdateGames(soccer);
            }
            catch (Exception ex)
            {
                ErrorLog.Log(ErrorLogType.Error, "ReadSoccerScores(): " + ex.Message);
            }
        }

        /// <summary>
        /// Handles the three football league tags with one set of rules: segments 1 to 4 are
        /// periods, 5 is the first overtime, and each later segment is one more overtime. The tag
        /// selects the score element's name, and for one tag it also selects which team-code
        /// attribute holds the numeric team id.
        /// </summary>
        private static void ReadFootballScores(XElement xScores, string league)
        {
            string name = string.Empty;
            switch (league)
            {
                case "NFL":
                    name = "nfl-score";
                    break;
                case "CFL":
                    name = "cfl-score";
                    break;
                case "CFB":
                    name = "cfb-score";
                    break;
                default:
                    break;
            }
            // A tag outside the switch produces no update and no log entry.
            if (name.Length == 0)
                return;

            try
            {
                // As in the soccer reader, Count() evaluates this projection for every game, so a
                // missing required element or attribute in any one game drops the whole batch
                // through the outer catch. For one of the tags, the team id is read from the code
                // attribute instead of id, and either way it must cast to int.
                var qgames = from item in xScores.Descendants(name)
                             select new
                             {
                                 gamecode = (long)item.Element("gamecode").Attribute("code"),
                                 date = item.Element("date"),
                                 time = item.Element("time"),
                                 gamestate = item.Element("gamestate"),
                                 vteamID = (int)item.Element("visiting-team").Element("team-code").Attribute((league == "CFL") ? "code" : "id"),
                                 vtricode = (string)item.Element("visiting-team").Element("team-name").Attribute("alias"),
                                 vnickname = (string)item.Element("visiting-team").Element("team-name").Attribute("name"),
                                 vcity = (string)item.Element("visiting-team").Element("team-city").Attribute("city"),
                                 vrecord = item.Element("visiting-team").Element("record"),
                                 visitor = item.Element("visiting-team"),
                                 hteamID = (int)item.Element("home-team").Element("team-code").Attribute((league == "CFL") ? "code" : "id"),
                                 htricode = (string)item.Element("home-team").Element("team-name").Attribute("alias"),
                                 hnickname = (string)item.Element("home-team").Element("team-name").Attribute("name"),
                                 hcity = (string)item.Element("home-team").Element("team-city").Attribute("city"),
                                 hrecord = item.Element("home-team").Element("record"),
                                 home = item.Element("home-team"),
                             };
                if (qgames.Count() == 0)
                    return;

                var football = new List<Game>();
                foreach (var item in qgames)
                {
                    try
                    {
                        // The sport string is fixed as football, and the league is the tag passed
                        // in.
                        var game = new Game(league, "football");
                        game.datafeedId = item.gamecode;
                        // Same all-or-nothing start-time parse as the soccer reader.
                        int year; int month; int day; int hour; int minute;
                        if (int.TryParse((string)item.date.Attribute("year"), out year) &&
                            int.TryParse((string)item.date.Attribute("month"), out month) &&
                            int.TryParse((string)item.date.Attribute("date"), out day) &&
                            int.TryParse((string)item.time.Attribute("hour"), out hour) &&
                            int.TryParse((string)item.time.Attribute("minute"), out minute))
                        {
                            game.gamestart = new DateTime(year, month, day, hour, minute, 0);
                        }

                        game.vTeamID = item.vteamID;
                        // Aliases are upper-cased. A missing alias is null and throws here, and
                        // the game is logged and left out.
                        game.vTeam = item.vtricode.ToUpper();
                        game.vNickname = item.vnickname;
                        game.vCity = item.vcity;
                        if (item.visitor.Element("linescore") != null)
                            game.vScore = (string)item.visitor.Element("linescore").Attribute("score");
                        // A playoff-rank that is present and non-empty replaces rank, and a final
                        // value of 0 is cleared to empty. For example, rank 12 with playoff-rank 3
                        // gives 3, and rank 0 with no playoff-rank gives empty.
                        if (item.visitor.Element("team-rank") != null)
                        {
                            game.vRank = (string)item.visitor.Element("team-rank").Attribute("rank");
                            if ((item.visitor.Element("team-rank").Attribute("playoff-rank") != null) &&
                                ((string)item.visitor.Element("team-rank").Attribute("playoff-rank")) != "")
                            {
                                game.vRank = (string)item.visitor.Element("team-rank").Attribute("playoff-rank");
                            }
                        }
                        if (game.vRank == "0")
                            game.vRank = string.Empty;
                        // Football records are wins-losses-ties, as in 9-7-1, unlike the soccer
                        // order.
                        if (item.vrecord != null)
                            game.vRecord = string.Format("{0}-{1}-{2}", (int)item.vrecord.Attribute("wins"), (int)item.vrecord.Attribute("losses"), (int)item.vrecord.Attribute("ties"));

                        game.hTeamID = item.hteamID;
                        game.hTeam = item.htricode.ToUpper();
                        game.hNickname = item.hnickname;
                        game.hCity = item.hcity;
                        if (item.home.Element("linescore") != null)
                            game.hScore = (string)item.home.Element("linescore").Attribute("score");
                        if (item.home.Element("team-rank") != null)
                        {
                            game.hRank = (string)item.home.Element("team-rank").Attribute("rank");
                            if ((item.home.Element("team-rank").Attribute("playoff-rank") != null) &&
                                ((string)item.home.Element("team-rank").Attribute("playoff-rank")) != "")
                            {
                                game.hRank = (string)item.home.Element("team-rank").Attribute("playoff-rank");
                            }
                        }
                        if (game.hRank == "0")
                            game.hRank = string.Empty;
                        if (item.hrecord != null)
                            game.hRecord = string.Format("{0}-{1}-{2}", (int)item.hrecord.Attribute("wins"), (int)item.hrecord.Attribute("losses"), (int)item.hrecord.Attribute("ties"));
                        // Possession is set only when team-possession-id parses. A parsed id equal
                        // to the visitor's id sets vPossession true, any other parsed id sets it
                        // false, and an unparseable id leaves it unchanged.
                        int teamId = -1;
                        if (Int32.TryParse((string)item.gamestate.Attribute("team-possession-id"), out teamId))
                            game.vPossession = (teamId == game.vTeamID) ? true : false;
                        // An unparseable yards-from-goal becomes -1, instead of the 0 that
                        // TryParse would leave.
                        if (!Int32.TryParse((string)item.gamestate.Attribute("yards-from-goal"), out game.yardsFromGoal))
                            game.yardsFromGoal = -1;
                        // The down text needs a numeric down and a non-empty distance. It is the
                        // text from Utilities.ThIt for the down, followed by and and the distance.
                        var downDistance = (string)item.gamestate.Attribute("distance");
                        int downNumber;
                        if ((int.TryParse((string)item.gamestate.Attribute("down"), out downNumber)) && (downDistance.Length > 0))
                        {
                            // The comparison is between strings. Yards-from-goal 4 with distance 4
                            // reads Goal, but a distance written as 04 would not match.
                            if (game.yardsFromGoal.ToString() == downDistance)
                                downDistance = "Goal";
                            game.down = string.Format("{0} and {1}",
                                Utilities.ThIt(downNumber), downDistance);
                        }

                        // Segment 5 is the first overtime, and segments above 5 count further
                        // overtimes as the segment minus 4. Segment 6 therefore gives 2 and the
                        // default text 2OT. Segments 1 to 4 use the Period template with listNth,
                        // and a segment of 0 or unparseable text leaves period unset.
                        int segmentNumber = 0;
                        int.TryParse((string)item.gamestate.Attribute("segment-number"), out segmentNumber);
                        if (segmentNumber == 5)
                        {
                            game.period = dictFormatStatus["Overtime"].formatLong;
                        }
                        else if (segmentNumber > 5)
                        {
                            var t = segmentNumber - 4;
                            game.period = dictFormatStatus["Overtime 2, 3, 4,..."].formatLong;
                            game.period = game.period.Replace("<nth>", listNth[t - 1]);
                            game.period = game.period.Replace("<n>", t.ToString());
                        }
                        else if (segmentNumber > 0)
                        {
                            game.period = dictFormatStatus["Period"].formatLong;
                            game.period = game.period.Replace("<nth>", listNth[segmentNumber - 1]);
                            game.period = game.period.Replace("<n>", segmentNumber.ToString());
                        }

                        // Same status handling as the soccer reader: Pre-Game becomes Pregame,
                        // with cleared scores and start-time text, and the five table states get
                        // their pairs.
                        game.state = (string)item.gamestate.Attribute("status");
                        if (game.state == "Pre-Game")
                        {
                            game.state = game.status = "Pregame";
                            game.hScore = game.vScore = string.Empty;
                            if (dictFormatStatus["Game Start Format"].formatLong.Length > 0)
                                game.status = game.gamestart.ToString(dictFormatStatus["Game Start Format"].formatLong);
                            if (dictFormatStatus["Game Start Format"].formatShort.Length > 0)
                                game.statusShort = game.gamestart.ToString(dictFormatStatus["Game Start Format"].formatShort);
                        }
                        else
                        {
                            game.status = game.state;
                            switch (game.state)
                            {
                                case "Suspended":
                                case "Postponed":
                                case "Cancelled":
                                case "Delayed":
                                case "Final":
                                    {
                                        game.status = dictFormatStatus[game.state].formatLong;
                                        game.statusShort = dictFormatStatus[game.state].formatShort;
                                        break;
                                    }
                            }
                        }
                        // The clock is built only when both parts parse. Its minutes are
                        // reformatted, but min keeps its raw text for the templates. Minutes 05
                        // and seconds 7 therefore give gameclock 5:07 but status text 05:07.
                        if (game.state == "In-Progress")
                        {
                            var min = (string)item.gamestate.Attribute("minutes");
                            var sec = (string)item.gamestate.Attribute("seconds");
                            // Keeps only the part before the first dot, with no rounding, so 7.8
                            // becomes 7.
                            if (sec.Contains(".")) 
                            {
                                sec = sec.Substring(0, sec.IndexOf('.'));
                            }
                            int minI; int secI;
                            if ((min.Length > 0) && (sec.Length > 0) &&
                                (int.TryParse(min, out minI)) && (int.TryParse(sec, out secI)))
                            {
                                // sec is padded to two digits here because the templates below use
                                // it directly.
                                game.gameclock = string.Format("{0}:{1:00}", minI, secI);
                                sec = string.Format("{0:00}", secI);
                            }
                            // A clock of exactly 0:00 marks the end of a segment. Segment 2 shows
                            // Halftime, segment 5 End OT, later segments End <n>OT with n being
                            // the segment minus 4, and other segments End of Period. With segment
                            // 3, the default long text is End followed by listNth[2].
                            if (game.gameclock == "0:00")
                            {
                                if (segmentNumber == 2)
                                {
                                    game.status = dictFormatStatus["Halftime"].formatLong;
                                    game.statusShort = dictFormatStatus["Halftime"].formatShort;
                                }
                                else if (segmentNumber == 5)
                                {
                                    game.status = dictFormatStatus["End of Overtime"].formatLong;
                                    game.statusShort = dictFormatStatus["End of Overtime"].formatShort;
                                }
                                else if (segmentNumber > 5)
                                {
                                    var t = segmentNumber - 4;
                                    var statusLong = dictFormatStatus["End of Overtime 2, 3, 4,..."].formatLong;
                                    var statusShort = dictFormatStatus["End of Overtime 2, 3, 4,..."].formatShort;
                                    statusLong = statusLong.Replace("<n>", t.ToString());
                                    statusShort = statusShort.Replace("<n>", t.ToString());
                                    statusLong = statusLong.Replace("<nth>", listNth[t - 1]);
                                    statusShort = statusShort.Replace("<nth>", listNth[t - 1]);
                                    game.status = statusLong;
                                    game.statusShort = statusShort;
                                }
                                else
                                {
                                    // End of Period also accepts <n>, so an overriding template
                                    // can show the plain segment number.
                                    var statusLong = dictFormatStatus["End of Period"].formatLong;
                                    var statusShort = dictFormatStatus["End of Period"].formatShort;
                                    statusLong = statusLong.Replace("<n>", segmentNumber.ToString());
                                    statusShort = statusShort.Replace("<n>", segmentNumber.ToString());
                                    statusLong = statusLong.Replace("<nth>", listNth[segmentNumber - 1]);
                                    statusShort = statusShort.Replace("<nth>", listNth[segmentNumber - 1]);
                                    game.status = statusLong;
                                    game.statusShort = statusShort;
                                }
                            }
                            else if (game.gameclock.Length > 0)
                            {
                                // A running clock fills <min> and <sec>. With segment 2, minutes 5
                                // and seconds 3, the default long text is 5:03 followed by
                                // listNth[1]; in segment 7 it is 5:03 3OT, since 7 minus 4 is 3.
                                // When the clock did not parse, the raw In-Progress text stays.
                                if (segmentNumber == 5)
                                {
                                    var statusLong = dictFormatStatus["In Progress Overtime"].formatLong;
                                    var statusShort = dictFormatStatus["In Progress Overtime"].formatShort;
                                    statusLong = statusLong.Replace("<min>", min);
                                    statusShort = statusShort.Replace("<min>", min);
                                    statusLong = statusLong.Replace("<sec>", sec);
                                    statusShort = statusShort.Replace("<sec>", sec);
                                    game.status = statusLong;
                                    game.statusShort = statusShort;
                                }
                                else if (segmentNumber > 5)
                                {
                                    var t = segmentNumber - 4;
                                    var statusLong = dictFormatStatus["In Progress Overtime 2, 3, 4,..."].formatLong;
                                    var statusShort = dictFormatStatus["In Progress Overtime 2, 3, 4,..."].formatShort;
                                    statusLong = statusLong.Replace("<min>", min);
                                    statusShort = statusShort.Replace("<min>", min);
                                    statusLong = statusLong.Replace("<sec>", sec);
                                    statusShort = statusShort.Replace("<sec>", sec);
                                    statusLong = statusLong.Replace("<n>", t.ToString());
                                    statusShort = statusShort.Replace("<n>", t.ToString());
                                    statusLong = statusLong.Replace("<nth>", listNth[t - 1]);
                                    statusShort = statusShort.Replace("<nth>", listNth[t - 1]);
                                    game.status = statusLong;
                                    game.statusShort = statusShort;
                                }
                                else
                                {
                                    var statusLong = dictFormatStatus["In Progress Period"].formatLong;
                                    var statusShort = dictFormatStatus["In Progress Period"].formatShort;
                                    statusLong = statusLong.Replace("<min>", min);
                                    statusShort = statusShort.Replace("<min>", min);
                                    statusLong = statusLong.Replace("<sec>", sec);
                                    statusShort = statusShort.Replace("<sec>", sec);
                                    statusLong = statusLong.Replace("<n>", segmentNumber.ToString());
                                    statusShort = statusShort.Replace("<n>", segmentNumber.ToString());
                                    statusLong = statusLong.Replace("<nth>", listNth[segmentNumber - 1]);
                                    statusShort = statusShort.Replace("<nth>", listNth[segmentNumber - 1]);
                                    game.status = statusLong;
                                    game.statusShort = statusShort;
                                }
                            }
                        }
                        else if (game.state == "Final")
                        {
                            // Only finals past segment 4 change. Segment 5 gives Final(OT) and
                            // segment 6 gives Final(2OT) by default; a regulation final keeps the
                            // Final pair from the status switch.
                            if (segmentNumber > 4)
                            {
                                if (segmentNumber == 5)
                                {
                                    game.status = dictFormatStatus["Final Overtime"].formatLong;
                                    game.statusShort = dictFormatStatus["Final Overtime"].formatShort;
                                }
                                else
                                {
                                    var t = segmentNumber - 4;
                                    var statusLong = dictFormatStatus["Final Overtime 2, 3, 4,..."].formatLong;
                                    var statusShort = dictFormatStatus["Final Overtime 2, 3, 4,..."].formatShort;
                                    statusLong = statusLong.Replace("<n>", t.ToString());
                                    statusShort = statusShort.Replace("<n>", t.ToString());
                                    statusLong = statusLong.Replace("<nth>", listNth[t - 1]);
                                    statusShort = statusShort.Replace("<nth>", listNth[t - 1]);
                                    game.status = statusLong;
                                    game.statusShort = statusShort;
                                }
                            }
                        }
                        football.Add(game);
                    }
                    catch (Exception ex) { ErrorLog.Log(ErrorLogType.Error, "ReadFootballScores(): " + ex.Message); }
                }
                // All parsed football games are sent together in one call.
                Globals.db.UpdateGames(football);
            }
            catch (Exception ex)
            {
                ErrorLog.Log(ErrorLogType.Error, "ReadFootballScores(): " + ex.Message);
            }

        }
        /// <summary>
        /// Follows the football reader's flow, but overtime starts after maxPeriod rather than a
        /// fixed 4. The overtime number is the segment minus maxPeriod. With four periods, segment
        /// 5 is OT and segment 7 is 3OT; with two periods, segment 3 is OT and segment 4 is 2OT.
        /// Records are wins-losses only.
        /// </summary>
        private static void ReadBasketballScores(XElement xScores, string league)
        {
            // Four periods is the default, used by the two tags that do not change it.
            int maxPeriod = 4;
            string name = string.Empty;
            switch (league)
            {
                case "NBA":
                    name = "nba-score";
                    break;
                case "CBK":
                    // CBK games have two periods, which moves both halftime and the first overtime
                    // earlier.
                    maxPeriod = 2;
                    name = "cbk-score";
                    break;
                case "WNBA":
                    name = "wnba-score";
                    break;
                default:
                    break;
            }
            if (name.Length == 0)
                return;

            try
            {
                // Same lazy projection as the other readers: a failing cast or lookup in any one
                // game during Count() drops the whole batch.
                var qgames = from item in xScores.Descendants(name)
                             select new
                             {
                                 gamecode = (long)item.Element("gamecode").Attribute("code"),
                                 date = item.Element("date"),
                                 time = item.Element("time"),
                                 gamestate = item.Element("gamestate"),
                                 vteamID = (int)item.Element("visiting-team").Element("team-code").Attribute("id"),
                                 vtricode = (string)item.Element("visiting-team").Element("team-name").Attribute("alias"),
                                 vnickname = (string)item.Element("visiting-team").Element("team-name").Attribute("name"),
                                 vcity = (string)item.Element("visiting-team").Element("team-city").Attribute("city"),
                                 vrecord = item.Element("visiting-team").Element("record"),
                                 visitor = item.Element("visiting-team"),
                                 hteamID = (int)item.Element("home-team").Element("team-code").Attribute("id"),
                                 htricode = (string)item.Element("home-team").Element("team-name").Attribute("alias"),
                                 hnickname = (string)item.Element("home-team").Element("team-name").Attribute("name"),
                                 hcity = (string)item.Element("home-team").Element("team-city").Attribute("city"),
                                 hrecord = item.Element("home-team").Element("record"),
                                 home = item.Element("home-team"),
                             };
                if (qgames.Count() == 0)
                    return;

                var basketball = new List<Game>();
                foreach (var item in qgames)
                {
                    try
                    {
                        var game = new Game(league, "basketball");

                        game.datafeedId = item.gamecode;
                        int year; int month; int day; int hour; int minute;
                        if (int.TryParse((string)item.date.Attribute("year"), out year) &&
                            int.TryParse((string)item.date.Attribute("month"), out month) &&
                            int.TryParse((string)item.date.Attribute("date"), out day) &&
                            int.TryParse((string)item.time.Attribute("hour"), out hour) &&
                            int.TryParse((string)item.time.Attribute("minute"), out minute))
                        {
                            game.gamestart = new DateTime(year, month, day, hour, minute, 0);
                        }

                        game.vTeamID = item.vteamID;
                        game.vTeam = item.vtricode.ToUpper();
                        game.vNickname = item.vnickname;
                        game.vCity = item.vcity;
                        if (item.visitor.Element("linescore") != null)
                            game.vScore = (string)item.visitor.Element("linescore").Attribute("score");
                        // seed takes precedence over ranking. When seed is empty the ranking
                        // attribute is used instead, and a final value of 0 is cleared.
                        if (item.visitor.Element("ranking") != null)
                        {
                            game.vRank = (string)item.visitor.Element("ranking").Attribute("seed");
                            if (game.vRank.Length == 0)
                                game.vRank = (string)item.visitor.Element("ranking").Attribute("ranking");
                        }
                        if (game.vRank == "0")
                            game.vRank = string.Empty;
                        // Two-part record, so 30 wins and 12 losses give 30-12.
                        if (item.vrecord != null)
                            game.vRecord = string.Format("{0}-{1}", (int)item.vrecord.Attribute("wins"), (int)item.vrecord.Attribute("losses"));

                        game.hTeamID = item.hteamID;
                        game.hTeam = item.htricode.ToUpper();
                        game.hNickname = item.hnickname;
                        game.hCity = item.hcity;
                        if (item.home.Element("linescore") != null)
                            game.hScore = (string)item.home.Element("linescore").Attribute("score");
                        if (item.home.Element("ranking") != null)
                        {
                            game.hRank = (string)item.home.Element("ranking").Attribute("seed");
                            if (game.hRank.Length == 0)
                                game.hRank = (string)item.home.Element("ranking").Attribute("ranking");
                        }
                        if (game.hRank == "0")
                            game.hRank = string.Empty;
                        if (item.hrecord != null)
                            game.hRecord = string.Format("{0}-{1}", (int)item.hrecord.Attribute("wins"), (int)item.hrecord.Attribute("losses"));

                        int segmentNumber = 0;
                        int.TryParse((string)item.gamestate.Attribute("segment-number"), out segmentNumber);
                        // The period text uses the same overtime count as the status code below.
                        // With maxPeriod 2, segment 4 gives t of 2 and the text 2OT.
                        if (segmentNumber == maxPeriod + 1)
                        {
                            game.period = dictFormatStatus["Overtime"].formatLong;
                        }
                        else if (segmentNumber > maxPeriod + 1)
                        {
                            var t = segmentNumber - maxPeriod;
                            game.period = dictFormatStatus["Overtime 2, 3, 4,..."].formatLong;
                            game.period = game.period.Replace("<nth>", listNth[t - 1]);
                            game.period = game.period.Replace("<n>", t.ToString());
                        }
                        else if (segmentNumber > 0)
                        {
                            game.period = dictFormatStatus["Period"].formatLong;
                            game.period = game.period.Replace("<nth>", listNth[segmentNumber - 1]);
                            game.period = game.period.Replace("<n>", segmentNumber.ToString());
                        }

                        // Same status handling as the football reader.
                        game.state = (string)item.gamestate.Attribute("status");
                        if (game.state == "Pre-Game")
                        {
                            game.state = game.status = "Pregame";
                            game.hScore = game.vScore = string.Empty;
                            if (dictFormatStatus["Game Start Format"].formatLong.Length > 0)
                                game.status = game.gamestart.ToString(dictFormatStatus["Game Start Format"].formatLong);
                            if (dictFormatStatus["Game Start Format"].formatShort.Length > 0)
                                game.statusShort = game.gamestart.ToString(dictFormatStatus["Game Start Format"].formatShort);
                        }
                        else
                        {
                            game.status = game.state;
                            switch (game.state)
                            {
                                case "Suspended":
                                case "Postponed":
                                case "Cancelled":
                                case "Delayed":
                                case "Final":
                                    {
                                        game.status = dictFormatStatus[game.state].formatLong;
                                        game.statusShort = dictFormatStatus[game.state].formatShort;
                                        break;
                                    }
                            }
                        }
                        // The clock parsing matches the football reader: fractional seconds are
                        // cut, sec is padded and min keeps its raw text.
                        if (game.state == "In-Progress")
                        {
                            var min = (string)item.gamestate.Attribute("minutes");
                            var sec = (string)item.gamestate.Attribute("seconds");
                            if (sec.Contains("."))
                            {
                                sec = sec.Substring(0, sec.IndexOf('.'));
                            }
                            int minI; int secI;
                            if ((min.Length > 0) && (sec.Length > 0) &&
                                (int.TryParse(min, out minI)) && (int.TryParse(sec, out secI)))
                            {
                                game.gameclock = string.Format("{0}:{1:00}", minI, secI);
                                sec = string.Format("{0:00}", secI);
                            }
                            if (game.gameclock == "0:00")
                            {
                                // With four periods, halftime is the end of segment 2. With two
                                // periods it is the end of segment 1, which would otherwise show
                                // End of Period.
                                if ((maxPeriod == 4 && segmentNumber == 2) ||
                                    (maxPeriod == 2 && segmentNumber == 1))
                                {
                                    game.status = dictFormatStatus["Halftime"].formatLong;
                                    game.statusShort = dictFormatStatus["Halftime"].formatShort;
                                }
                                else if (segmentNumber == maxPeriod + 1)
                                {
                                    game.status = dictFormatStatus["End of Overtime"].formatLong;
                                    game.statusShort = dictFormatStatus["End of Overtime"].formatShort;
                                }
                                else if (segmentNumber > maxPeriod + 1)
                                {
                                    // For example, with four periods and the clock at 0:00 in
                                    // segment 6, t is 2 and the default long text is End 2OT.
                                    var t = segmentNumber - maxPeriod;
                                    var statusLong = dictFormatStatus["End of Overtime 2, 3, 4,..."].formatLong;
                                    var statusShort = dictFormatStatus["End of Overtime 2, 3, 4,..."].formatShort;
                                    statusLong = statusLong.Replace("<n>", t.ToString());
                                    statusShort = statusShort.Replace("<n>", t.ToString());
                                    statusLong = statusLong.Replace("<nth>", listNth[t - 1]);
                                    statusShort = statusShort.Replace("<nth>", listNth[t - 1]);
                                    game.status = statusLong;
                                    game.statusShort = statusShort;
                                }
                                else
                                {
                                    var statusLong = dictFormatStatus["End of Period"].formatLong;
                                    var statusShort = dictFormatStatus["End of Period"].formatShort;
                                    statusLong = statusLong.Replace("<n>", segmentNumber.ToString());
                                    statusShort = statusShort.Replace("<n>", segmentNumber.ToString());
                                    statusLong = statusLong.Replace("<nth>", listNth[segmentNumber - 1]);
                                    statusShort = statusShort.Replace("<nth>", listNth[segmentNumber - 1]);
                                    game.status = statusLong;
                                    game.statusShort = statusShort;
                                }
                            }
                            else if (game.gameclock.Length > 0)
                            {
                                // The first overtime segment fills only <min> and <sec>. Later
                                // overtimes also fill <n> with t, so segment 6 with four periods,
                                // minutes 2 and seconds 15 reads 2:15 2OT.
                                if (segmentNumber == maxPeriod + 1)
                                {
                                    var statusLong = dictFormatStatus["In Progress Overtime"].formatLong;
                                    var statusShort = dictFormatStatus["In Progress Overtime"].formatShort;
                                    statusLong = statusLong.Replace("<min>", min);
                                    statusShort = statusShort.Replace("<min>", min);
                                    statusLong = statusLong.Replace("<sec>", sec);
                                    statusShort = statusShort.Replace("<sec>", sec);
                                    game.status = statusLong;
                                    game.statusShort = statusShort;
                                }
                                else if (segmentNumber > maxPeriod + 1)
                                {
                                    var t = segmentNumber - maxPeriod;
                                    var statusLong = dictFormatStatus["In Progress Overtime 2, 3, 4,..."].formatLong;
                                    var statusShort = dictFormatStatus["In Progress Overtime 2, 3, 4,..."].formatShort;
                                    statusLong = statusLong.Replace("<min>", min);
                                    statusShort = statusShort.Replace("<min>", min);
                                    statusLong = statusLong.Replace("<sec>", sec);
                                    statusShort = statusShort.Replace("<sec>", sec);
                                    statusLong = statusLong.Replace("<n>", t.ToString());
                                    statusShort = statusShort.Replace("<n>", t.ToString());
                                    statusLong = statusLong.Replace("<nth>", listNth[t - 1]);
                                    statusShort = statusShort.Replace("<nth>", listNth[t - 1]);
                                    game.status = statusLong;
                                    game.statusShort = statusShort;
                                }
                                else
                                {
                                    var statusLong = dictFormatStatus["In Progress Period"].formatLong;
                                    var statusShort = dictFormatStatus["In Progress Period"].formatShort;
                                    statusLong = statusLong.Replace("<min>", min);
                                    statusShort = statusShort.Replace("<min>", min);
                                    statusLong = statusLong.Replace("<sec>", sec);
                                    statusShort = statusShort.Replace("<sec>", sec);
                                    statusLong = statusLong.Replace("<n>", segmentNumber.ToString());
                                    statusShort = statusShort.Replace("<n>", segmentNumber.ToString());
                                    statusLong = statusLong.Replace("<nth>", listNth[segmentNumber - 1]);
                                    statusShort = statusShort.Replace("<nth>", listNth[segmentNumber - 1]);
                                    game.status = statusLong;
                                    game.statusShort = statusShort;
                                }
                            }
                        }
                        // This is a separate if rather than else if, but a state cannot be both
                        // In-Progress and Final, so only one block changes the text. With two
                        // periods, segment 3 gives Final(OT) and segment 4 gives Final(2OT).
                        if (game.state == "Final")
                        {
                            if (segmentNumber == maxPeriod + 1)
                            {
                                game.status = dictFormatStatus["Final Overtime"].formatLong;
                                game.statusShort = dictFormatStatus["Final Overtime"].formatShort;
                            }
                            else if (segmentNumber > maxPeriod + 1)
                            {
                                var t = segmentNumber - maxPeriod;
                                var statusLong = dictFormatStatus["Final Overtime 2, 3, 4,..."].formatLong;
                                var statusShort = dictFormatStatus["Final Overtime 2, 3, 4,..."].formatShort;
                                statusLong = statusLong.Replace("<n>", t.ToString());
                                statusShort = statusShort.Replace("<n>", t.ToString());
                                statusLong = statusLong.Replace("<nth>", listNth[t - 1]);
                                statusShort = statusShort.Replace("<nth>", listNth[t - 1]);
                                game.status = statusLong;
                                game.statusShort = statusShort;
                            }
                        }
                        basketball.Add(game);
                    }
                    catch (Exception ex) { ErrorLog.Log(ErrorLogType.Error, "ReadBasketballScores(): " + ex.Message); }
                }
                // All parsed basketball games are sent together in one call.
                Globals.db.UpdateGames(basketball);
            }
            catch (Exception ex)
            {
                ErrorLog.Log(ErrorLogType.Error, "ReadBasketballScores(): " + ex.Message);
            }
        }
        /// <summary>
        /// Reads baseball-mlb-score elements into games with a fixed league tag and sport. Each
        /// game carries runs, hits and errors, the count, runners on base, the current batter and
        /// double-header flags. The inning comes straight from segment-number, and segment-division
        /// tells top from bottom. The final text depends on whether the game ended after exactly 9
        /// innings and on which double-header game it was.
        /// </summary>
        private static void ReadBaseballScores(XElement xScores)
        {
            try
            {
                // The double-header attributes are cast to bool and int in the projection, so a
                // game missing either throws during Count() and drops the whole batch. xml keeps
                // the game element for the score scans below.
                var qgames = from item in xScores.Descendants("baseball-mlb-score")
                             select new
                             {
                                 xml = item,
                                 gamecode = (long)item.Element("gamecode").Attribute("code"),
                                 date = item.Element("date"),
                                 time = item.Element("time"),
                                 gamestate = item.Element("gamestate"),
                                 vteamID = (int)item.Element("visiting-team").Element("team-code").Attribute("id"),
                                 vtricode = (string)item.Element("visiting-team").Element("team-name").Attribute("alias"),
                                 vnickname = (string)item.Element("visiting-team").Element("team-name").Attribute("name"),
                                 vcity = (string)item.Element("visiting-team").Element("team-city").Attribute("city"),
                                 vrecord = item.Element("visiting-team").Element("record"),
                                 hteamID = (int)item.Element("home-team").Element("team-code").Attribute("id"),
                                 htricode = (string)item.Element("home-team").Element("team-name").Attribute("alias"),
                                 hnickname = (string)item.Element("home-team").Element("team-name").Attribute("name"),
                                 hcity = (string)item.Element("home-team").Element("team-city").Attribute("city"),
                                 hrecord = item.Element("home-team").Element("record"),
                                 isDoubleHeader = (bool)item.Element("double-header").Attribute("double-header"),
                                 doubleHeaderGame = (int)item.Element("double-header-game-number").Attribute("number"),
                                 currentBatter = item.Element("current-batter"),
                                 runnersOnBase = item.Element("runners-on-base"),
                             };
                if (qgames.Count() == 0)
                    return;

                var baseball = new List<Game>();
                foreach (var item in qgames)
                {
                    try
                    {
                        // The league tag and sport are fixed strings here rather than parameters.
                        var game = new Game("MLB", "baseball");
                        game.datafeedId = item.gamecode;
                        // For a single game, both flags keep their defaults. A double-header game
                        // numbered anything but 1 or 2 sets neither flag.
                        if (item.isDoubleHeader)
                        {
                            game.doubleHeaderGame1 = (item.doubleHeaderGame == 1) ? true : false;
                            game.doubleHeaderGame2 = (item.doubleHeaderGame == 2) ? true : false;
                        }
                        int year; int month; int day; int hour; int minute;
                        if (int.TryParse((string)item.date.Attribute("year"), out year) &&
                            int.TryParse((string)item.date.Attribute("month"), out month) &&
                            int.TryParse((string)item.date.Attribute("date"), out day) &&
                            int.TryParse((string)item.time.Attribute("hour"), out hour) &&
                            int.TryParse((string)item.time.Attribute("minute"), out minute))
                        {
                            game.gamestart = new DateTime(year, month, day, hour, minute, 0);
                        }

                        game.vTeamID = item.vteamID;
                        game.vTeam = item.vtricode.ToUpper();
                        game.vNickname = item.vnickname;
                        game.vCity = item.vcity;
                        if (item.vrecord != null)
                            game.vRecord = string.Format("{0}-{1}", (int)item.vrecord.Attribute("wins"), (int)item.vrecord.Attribute("losses"));

                        game.hTeamID = item.hteamID;
                        game.hTeam = item.htricode.ToUpper();
                        game.hNickname = item.hnickname;
                        game.hCity = item.hcity;
                        if (item.hrecord != null)
                            game.hRecord = string.Format("{0}-{1}", (int)item.hrecord.Attribute("wins"), (int)item.hrecord.Attribute("losses"));

                        // Each visiting-score element carries one statistic, named by its type.
                        // Types other than runs, hits and errors are ignored, and a later element
                        // of the same type overwrites an earlier one.
                        foreach (XElement xScore in item.xml.Descendants("visiting-score"))
                        {
                            var type = (string)xScore.Attribute("type");
                            switch (type)
                            {
                                case "runs":
                                    {
                                        game.vScore = (string)xScore.Attribute("number");
                                        break;
                                    }
                                case "hits":
                                    {
                                        game.vHits = (string)xScore.Attribute("number");
                                        break;
                                    }
                                case "errors":
                                    {
                                        game.vErrors = (string)xScore.Attribute("number");
                                        break;
                                    }
                            }
                        }
                        // The same scan for the home side, filling hScore, hHits and hErrors.
                        foreach (XElement xScore in item.xml.Descendants("home-score"))
                        {
                            var type = (string)xScore.Attribute("type");
                            switch (type)
                            {
                                case "runs":
                                    {
                                        game.hScore = (string)xScore.Attribute("number");
                                        break;
                                    }
                                case "hits":
                                    {
                                        game.hHits = (string)xScore.Attribute("number");
                                        break;
                                    }
                                case "errors":
                                    {
                                        game.hErrors = (string)xScore.Attribute("number");
                                        break;
                                    }
                            }
                        }
                        // Batter names are set only when a current-batter element exists;
                        // otherwise they keep their prior values.
                        if (item.currentBatter != null)
                        {
                            game.currentBatterFirstname = (string)item.currentBatter.Attribute("first-name");
                            game.currentBatterLastname = (string)item.currentBatter.Attribute("last-name");
                        }

                        // outs, balls and strikes are copied only when the balls attribute exists.
                        // An outs or strikes attribute missing in that case is copied as null.
                        if (item.gamestate.Attribute("balls") != null)
                        {
                            game.outs = (string)item.gamestate.Attribute("outs");
                            game.balls = (string)item.gamestate.Attribute("balls");
                            game.strikes = (string)item.gamestate.Attribute("strikes");
                        }

                        // Each runner flag is true when that base's element is present, whatever
                        // its content.
                        if (item.runnersOnBase != null)
                        {
                            game.runnerAt1st = (item.runnersOnBase.Element("first-base") != null);
                            game.runnerAt2nd = (item.runnersOnBase.Element("second-base") != null);
                            game.runnerAt3rd = (item.runnersOnBase.Element("third-base") != null);
                        }

                        // period keeps the raw text, with 0 turned into empty. segmentNumber is 0
                        // when that text is empty or not numeric, which skips the inning text
                        // below.
                        game.period = (string)item.gamestate.Attribute("segment-number");
                        if (game.period == "0")
                            game.period = string.Empty;
                        var segmentNumber = 0;
                        int.TryParse(game.period, out segmentNumber);
                        // Any division other than exactly Top, including a missing one, is treated
                        // as the bottom of the inning.
                        var isTop = ((string)item.gamestate.Attribute("segment-division") == "Top") ? true : false;

                        // Same status handling as the other readers: Pre-Game clears both run
                        // totals, and the five table states get their pairs.
                        game.state = (string)item.gamestate.Attribute("status");
                        if (game.state == "Pre-Game")
                        {
                            game.state = game.status = "Pregame";
                            game.hScore = game.vScore = string.Empty;
                            if (dictFormatStatus["Game Start Format"].formatLong.Length > 0)
                                game.status = game.gamestart.ToString(dictFormatStatus["Game Start Format"].formatLong);
                            if (dictFormatStatus["Game Start Format"].formatShort.Length > 0)
                                game.statusShort = game.gamestart.ToString(dictFormatStatus["Game Start Format"].formatShort);
                        }
                        else
                        {
                            game.status = game.state;
                            switch (game.state)
                            {
                                case "Suspended":
                                case "Postponed":
                                case "Cancelled":
                                case "Delayed":
                                case "Final":
                                    {
                                        game.status = dictFormatStatus[game.state].formatLong;
                                        game.statusShort = dictFormatStatus[game.state].formatShort;
                                        break;
                                    }
                            }
                        }
                        // With the default templates, the top of the 3rd inning reads Top followed
                        // by listNth[2], and the bottom reads Bot followed by the same entry.
                        if (game.state == "In-Progress" && segmentNumber > 0)
                        {
                            if (isTop)
                            {
                                var statusLong = dictFormatStatusBaseball["Top Inning"].formatLong;
                                var statusShort = dictFormatStatusBaseball["Top Inning"].formatShort;
                                statusLong = statusLong.Replace("<n>", segmentNumber.ToString());
                                statusShort = statusShort.Replace("<n>", segmentNumber.ToString());
                                statusLong = statusLong.Replace("<nth>", listNth[segmentNumber - 1]);
                                statusShort = statusShort.Replace("<nth>", listNth[segmentNumber - 1]);
                                game.status = statusLong;
                                game.statusShort = statusShort;
                            }
                            else
                            {
                                var statusLong = dictFormatStatusBaseball["Bottom Inning"].formatLong;
                                var statusShort = dictFormatStatusBaseball["Bottom Inning"].formatShort;
                                statusLong = statusLong.Replace("<n>", segmentNumber.ToString());
                                statusShort = statusShort.Replace("<n>", segmentNumber.ToString());
                                statusLong = statusLong.Replace("<nth>", listNth[segmentNumber - 1]);
                                statusShort = statusShort.Replace("<nth>", listNth[segmentNumber - 1]);
                                game.status = statusLong;
                                game.statusShort = statusShort;
                            }
                        }
                        // A final in any inning other than 9 uses the extra-innings templates,
                        // with <n> set to the inning. So 11 innings gives Final(11) long and F(11)
                        // short, or F(11/G2) for the second game of a double header. A 9-inning
                        // double-header final gives F(G1) or F(G2), and a 9-inning single game
                        // keeps the plain Final pair.
                        if (game.state == "Final")
                        {
                            if (segmentNumber != 9)
                            {
                                if (game.doubleHeaderGame1)
                                {
                                    var statusLong = dictFormatStatusBaseball["Final Extra Innings Double Header"].formatLong;
                                    var statusShort = dictFormatStatusBaseball["Final Extra Innings Double Header"].formatShort;
                                    statusLong = statusLong.Replace("<n>", segmentNumber.ToString());
                                    statusShort = statusShort.Replace("<n>", segmentNumber.ToString());
                                    statusLong = statusLong.Replace("<nth>", listNth[segmentNumber - 1]);
                                    statusShort = statusShort.Replace("<nth>", listNth[segmentNumber - 1]);
                                    // <m> receives the game number, and <mth> the matching listNth
                                    // entry, so an overriding template can use either form.
                                    statusLong = statusLong.Replace("<m>", "1");
                                    statusShort = statusShort.Replace("<m>", "1");
                                    statusLong = statusLong.Replace("<mth>", listNth[0]);
                                    statusShort = statusShort.Replace("<mth>", listNth[0]);
                                    game.status = statusLong;
                                    game.statusShort = statusShort;
                                }
                                else if (game.doubleHeaderGame2)
                                {
                                    var statusLong = dictFormatStatusBaseball["Final Extra Innings Double Header"].formatLong;
                                    var statusShort = dictFormatStatusBaseball["Final Extra Innings Double Header"].formatShort;
                                    statusLong = statusLong.Replace("<n>", segmentNumber.ToString());
                                    statusShort = statusShort.Replace("<n>", segmentNumber.ToString());
                                    statusLong = statusLong.Replace("<nth>", listNth[segmentNumber - 1]);
                                    statusShort = statusShort.Replace("<nth>", listNth[segmentNumber - 1]);
                                    statusLong = statusLong.Replace("<m>", "2");
                                    statusShort = statusShort.Replace("<m>", "2");
                                    statusLong = statusLong.Replace("<mth>", listNth[1]);
                                    statusShort = statusShort.Replace("<mth>", listNth[1]);
                                    game.status = statusLong;
                                    game.statusShort = statusShort;
                                }
                                else
                                {
                                    var statusLong = dictFormatStatusBaseball["Final Extra Innings"].formatLong;
                                    var statusShort = dictFormatStatusBaseball["Final Extra Innings"].formatShort;
                                    statusLong = statusLong.Replace("<n>", segmentNumber.ToString());
                                    statusShort = statusShort.Replace("<n>", segmentNumber.ToString());
                                    statusLong = statusLong.Replace("<nth>", listNth[segmentNumber - 1]);
                                    statusShort = statusShort.Replace("<nth>", listNth[segmentNumber - 1]);
                                    game.status = statusLong;
                                    game.statusShort = statusShort;
                                }
                            }
                            else
                            {
                                // In the 9-inning case, <n> and <nth> carry the double-header game
                                // number, not the inning.
                                if (game.doubleHeaderGame1)
                                {
                                    var statusLong = dictFormatStatusBaseball["Final Double Header"].formatLong;
                                    var statusShort = dictFormatStatusBaseball["Final Double Header"].formatShort;
                                    statusLong = statusLong.Replace("<n>", "1");
                                    statusShort = statusShort.Replace("<n>", "1");
                                    statusLong = statusLong.Replace("<nth>", listNth[0]);
                                    statusShort = statusShort.Replace("<nth>", listNth[0]);
                                    game.status = statusLong;
                                    game.statusShort = statusShort;
                                }
                                else if (game.doubleHeaderGame2)
                                {
                                    var statusLong = dictFormatStatusBaseball["Final Double Header"].formatLong;
                                    var statusShort = dictFormatStatusBaseball["Final Double Header"].formatShort;
                                    statusLong = statusLong.Replace("<n>", "2");
                                    statusShort = statusShort.Replace("<n>", "2");
                                    statusLong = statusLong.Replace("<nth>", listNth[1]);
                                    statusShort = statusShort.Replace("<nth>", listNth[1]);
                                    game.status = statusLong;
                                    game.statusShort = statusShort;
                                }
                            }
                        }
                        baseball.Add(game);
                    }
                    catch (Exception ex) { ErrorLog.Log(ErrorLogType.Error, "ReadBaseballScores(): " + ex.Message); }
                }
                // All parsed baseball games are sent together in one call.
                Globals.db.UpdateGames(baseball);
            }
            catch (Exception ex)
            {
                ErrorLog.Log(ErrorLogType.Error, "ReadBaseballScores(): " + ex.Message);
            }
        }
        /// <summary>
        /// Reads nhl-score elements under two segment schemes. In the postseason, segment 4 is the
        /// first overtime and later segments count overtimes as the segment minus 3. In other game
        /// types, segment 4 is overtime and segment 5 is a shootout. Records show wins, losses and
        /// overtime losses plus points.
        /// </summary>
        private static void ReadHockeyScores(XElement xScores)
        {
            try
            {
                // Only a gametype of exactly Postseason sets playoffs. A missing gametype element
                // throws during Count() and drops the whole batch, as do the other required casts.
                var qgames = from item in xScores.Descendants("nhl-score")
                             select new
                             {
                                 gamecode = (long)item.Element("gamecode").Attribute("code"),
                                 date = item.Element("date"),
                                 time = item.Element("time"),
                                 gamestate = item.Element("gamestate"),
                                 playoffs = ((string)item.Element("gametype").Attribute("type") == "Postseason"),
                                 vteamID = (int)item.Element("visiting-team").Element("team-code").Attribute("id"),
                                 vtricode = (string)item.Element("visiting-team").Element("team-name").Attribute("alias"),
                                 vnickname = (string)item.Element("visiting-team").Element("team-name").Attribute("name"),
                                 vcity = (string)item.Element("visiting-team").Element("team-city").Attribute("city"),
                                 vrecord = item.Element("visiting-team").Element("record"),
                                 visitor = item.Element("visiting-team"),
                                 hteamID = (int)item.Element("home-team").Element("team-code").Attribute("id"),
                                 htricode = (string)item.Element("home-team").Element("team-name").Attribute("alias"),
                                 hnickname = (string)item.Element("home-team").Element("team-name").Attribute("name"),
                                 hcity = (string)item.Element("home-team").Element("team-city").Attribute("city"),
                                 hrecord = item.Element("home-team").Element("record"),
                                 home = item.Element("home-team"),
                             };
                if (qgames.Count() == 0)
                    return;

                var hockey = new List<Game>();
                foreach (var item in qgames)
                {
                    try
                    {
                        var game = new Game("NHL", "hockey");
                        // Set only for a non-postseason segment 5. It drives both the in-progress
                        // text and the final text below.
                        var isShootout = false;
                        game.datafeedId = item.gamecode;
                        int year; int month; int day; int hour; int minute;
                        if (int.TryParse((string)item.date.Attribute("year"), out year) &&
                            int.TryParse((string)item.date.Attribute("month"), out month) &&
                            int.TryParse((string)item.date.Attribute("date"), out day) &&
                            int.TryParse((string)item.time.Attribute("hour"), out hour) &&
                            int.TryParse((string)item.time.Attribute("minute"), out minute))
                        {
                            game.gamestart = new DateTime(year, month, day, hour, minute, 0);
                        }

                        game.vTeamID = item.vteamID;
                        game.vTeam = item.vtricode.ToUpper();
                        game.vNickname = item.vnickname;
                        game.vCity = item.vcity;
                        // The power-play text is goals over opportunities, as in 1/4. Both
                        // attributes must cast to int, or the game is dropped.
                        if (item.visitor.Element("power-play") != null)
                        {
                            game.vpowerplay = string.Format("{0}/{1}",
                                (int)item.visitor.Element("power-play").Attribute("goals"),
                                (int)item.visitor.Element("power-play").Attribute("opportunities"));
                        }
                        if (item.visitor.Element("linescore") != null)
                        {
                            game.vScore = (string)item.visitor.Element("linescore").Attribute("score");
                            game.vshots = (string)item.visitor.Element("linescore").Attribute("shots");
                        }
                        // These four values are shared by the visitor and home records. The home
                        // record overwrites all four, and hRecord is built only when the home
                        // record exists, so visitor values never reach it.
                        var wins = 0;
                        var loss = 0;
                        var otLosses = 0;
                        var points = 0;
                        if (item.vrecord != null)
                        {
                            wins = (int)item.vrecord.Attribute("wins");
                            loss = (int)item.vrecord.Attribute("losses");
                            otLosses = (int)item.vrecord.Attribute("overtime-losses");
                            // Two points per win plus one per overtime loss: 30 wins, 20 losses
                            // and 5 overtime losses give 65 and the text 30-20-5 65PTS.
                            points = wins * 2 + otLosses;
                            game.vRecord = string.Format("{0}-{1}-{2} {3}PTS", wins, loss, otLosses, points);
                        }

                        game.hTeamID = item.hteamID;
                        game.hTeam = item.htricode.ToUpper();
                        game.hNickname = item.hnickname;
                        game.hCity = item.hcity;
                        if (item.home.Element("power-play") != null)
                        {
                            game.hpowerplay = string.Format("{0}/{1}",
                                (int)item.home.Element("power-play").Attribute("goals"),
                                (int)item.home.Element("power-play").Attribute("opportunities"));
                        }
                        if (item.home.Element("linescore") != null)
                        {
                            game.hScore = (string)item.home.Element("linescore").Attribute("score");
                            game.hshots = (string)item.home.Element("linescore").Attribute("shots");
                        }
                        if (item.hrecord != null)
                        {
                            wins = (int)item.hrecord.Attribute("wins");
                            loss = (int)item.hrecord.Attribute("losses");
                            otLosses = (int)item.hrecord.Attribute("overtime-losses");
                            points = wins * 2 + otLosses;
                            game.hRecord = string.Format("{0}-{1}-{2} {3}PTS", wins, loss, otLosses, points);
                        }

                        // An empty or non-numeric segment leaves period unset and segmentNumber at
                        // 0.
                        var segmentText = (string)item.gamestate.Attribute("segment-number");
                        int segmentNumber = 0;
                        if (segmentText.Length > 0 && int.TryParse(segmentText, out segmentNumber))
                        {
                            // In the postseason, segment 6 gives t of 3 and the default period
                            // text 3OT.
                            if (item.playoffs)
                            {
                                if (segmentNumber==4)
                                {
                                    game.period = dictFormatStatus["Overtime"].formatLong;
                                }
                                else if (segmentNumber > 4)
                                {
                                    var t = segmentNumber - 3;
                                    game.period = dictFormatStatus["Overtime 2, 3, 4,..."].formatLong;
                                    game.period = game.period.Replace("<nth>", listNth[t - 1]);
                                    game.period = game.period.Replace("<n>", t.ToString());
                                }
                                else if (segmentNumber > 0)
                                {
                                    game.period = dictFormatStatus["Period"].formatLong;
                                    game.period = game.period.Replace("<nth>", listNth[segmentNumber - 1]);
                                    game.period = game.period.Replace("<n>", segmentNumber.ToString());
                                }
                            }
                            else
                            {
                                // Outside the postseason, segment 5 is a shootout for the period
                                // text and for the status checks below. Segments above 5 match no
                                // branch and leave period unset.
                                if (segmentNumber == 5)
                                {
                                    isShootout = true;
                                    game.period = dictFormatStatusHockey["Shootout"].formatLong;
                                }
                                else if (segmentNumber == 4)
                                {
                                    game.period = dictFormatStatus["Overtime"].formatLong;
                                }
                                else if (segmentNumber > 0)
                                {
                                    game.period = dictFormatStatus["Period"].formatLong;
                                    game.period = game.period.Replace("<nth>", listNth[segmentNumber - 1]);
                                    game.period = game.period.Replace("<n>", segmentNumber.ToString());
                                }
                            }
                        }

                        // Same status handling as the other readers: Pre-Game clears both scores,
                        // and the five table states get their pairs.
                        game.state = (string)item.gamestate.Attribute("status");
                        if (game.state == "Pre-Game")
                        {
                            game.state = game.status = "Pregame";
                            game.hScore = game.vScore = string.Empty;
                            if (dictFormatStatus["Game Start Format"].formatLong.Length > 0)
                                game.status = game.gamestart.ToString(dictFormatStatus["Game Start Format"].formatLong);
                            if (dictFormatStatus["Game Start Format"].formatShort.Length > 0)
                                game.statusShort = game.gamestart.ToString(dictFormatStatus["Game Start Format"].formatShort);
                        }
                        else
                        {
                            game.status = game.state;
                            switch (game.state)
                            {
                                case "Suspended":
                                case "Postponed":
                                case "Cancelled":
                                case "Delayed":
                                case "Final":
                                    {
                                        game.status = dictFormatStatus[game.state].formatLong;
                                        game.statusShort = dictFormatStatus[game.state].formatShort;
                                        break;
                                    }
                            }
                        }
                        // Shootout text replaces the clock entirely. Otherwise the clock handling
                        // matches the football reader, with overtime at segment 4 and later
                        // overtimes numbered as the segment minus 3.
                        if (game.state == "In-Progress")
                        {
                            if (isShootout)
                            {
                                game.status = dictFormatStatusHockey["Shootout"].formatLong;
                                game.statusShort = dictFormatStatusHockey["Shootout"].formatShort;
                            }
                            else
                            {
                                // Fractional seconds are cut and sec is padded, while min keeps
                                // its raw text for the templates.
                                var min = (string)item.gamestate.Attribute("minutes");
                                var sec = (string)item.gamestate.Attribute("seconds");
                                if (sec.Contains("."))
                                {
                                    sec = sec.Substring(0, sec.IndexOf('.'));
                                }
                                int minI; int secI;
                                if ((min.Length > 0) && (sec.Length > 0) &&
                                    (int.TryParse(min, out minI)) && (int.TryParse(sec, out secI)))
                                {
                                    game.gameclock = string.Format("{0}:{1:00}", minI, secI);
                                    sec = string.Format("{0:00}", secI);
                                }
                                // At 0:00, segment 4 shows End OT and later segments End <n>OT.
                                // Periods 1 to 3 show End of Period, since there is no halftime
                                // case here.
                                if (game.gameclock == "0:00")
                                {
                                    if (segmentNumber == 4)
                                    {
                                        game.status = dictFormatStatus["End of Overtime"].formatLong;
                                        game.statusShort = dictFormatStatus["End of Overtime"].formatShort;
                                    }
                                    else if (segmentNumber > 4)
                                    {
                                        var t = segmentNumber - 3;
                                        var statusLong = dictFormatStatus["End of Overtime 2, 3, 4,..."].formatLong;
                                        var statusShort = dictFormatStatus["End of Overtime 2, 3, 4,..."].formatShort;
                                        statusLong = statusLong.Replace("<n>", t.ToString());
                                        statusShort = statusShort.Replace("<n>", t.ToString());
                                        statusLong = statusLong.Replace("<nth>", listNth[t - 1]);
                                        statusShort = statusShort.Replace("<nth>", listNth[t - 1]);
                                        game.status = statusLong;
                                        game.statusShort = statusShort;
                                    }
                                    else
                                    {
                                        var statusLong = dictFormatStatus["End of Period"].formatLong;
                                        var statusShort = dictFormatStatus["End of Period"].formatShort;
                                        statusLong = statusLong.Replace("<n>", segmentNumber.ToString());
                                        statusShort = statusShort.Replace("<n>", segmentNumber.ToString());
                                        statusLong = statusLong.Replace("<nth>", listNth[segmentNumber - 1]);
                                        statusShort = statusShort.Replace("<nth>", listNth[segmentNumber - 1]);
                                        game.status = statusLong;
                                        game.statusShort = statusShort;
                                    }
                                }
                                else if (game.gameclock.Length > 0)
                                {
                                    if (segmentNumber == 4)
                                    {
                                        var statusLong = dictFormatStatus["In Progress Overtime"].formatLong;
                                        var statusShort = dictFormatStatus["In Progress Overtime"].formatShort;
                                        statusLong = statusLong.Replace("<min>", min);
                                        statusShort = statusShort.Replace("<min>", min);
                                        statusLong = statusLong.Replace("<sec>", sec);
                                        statusShort = statusShort.Replace("<sec>", sec);
                                        game.status = statusLong;
                                        game.statusShort = statusShort;
                                    }
                                    else if (segmentNumber > 4)
                                    {
                                        // A postseason segment 5 with 8:40 left gives t of 2 and
                                        // the default long text 8:40 2OT.
                                        var t = segmentNumber - 3;
                                        var statusLong = dictFormatStatus["In Progress Overtime 2, 3, 4,..."].formatLong;
                                        var statusShort = dictFormatStatus["In Progress Overtime 2, 3, 4,..."].formatShort;
                                        statusLong = statusLong.Replace("<min>", min);
                                        statusShort = statusShort.Replace("<min>", min);
                                        statusLong = statusLong.Replace("<sec>", sec);
                                        statusShort = statusShort.Replace("<sec>", sec);
                                        statusLong = statusLong.Replace("<n>", t.ToString());
                                        statusShort = statusShort.Replace("<n>", t.ToString());
                                        statusLong = statusLong.Replace("<nth>", listNth[t - 1]);
                                        statusShort = statusShort.Replace("<nth>", listNth[t - 1]);
                                        game.status = statusLong;
                                        game.statusShort = statusShort;
                                    }
                                    else
                                    {
                                        var statusLong = dictFormatStatus["In Progress Period"].formatLong;
                                        var statusShort = dictFormatStatus["In Progress Period"].formatShort;
                                        statusLong = statusLong.Replace("<min>", min);
                                        statusShort = statusShort.Replace("<min>", min);
                                        statusLong = statusLong.Replace("<sec>", sec);
                                        statusShort = statusShort.Replace("<sec>", sec);
                                        statusLong = statusLong.Replace("<n>", segmentNumber.ToString());
                                        statusShort = statusShort.Replace("<n>", segmentNumber.ToString());
                                        statusLong = statusLong.Replace("<nth>", listNth[segmentNumber - 1]);
                                        statusShort = statusShort.Replace("<nth>", listNth[segmentNumber - 1]);
                                        game.status = statusLong;
                                        game.statusShort = statusShort;
                                    }
                                }
                            }
                        }
                        // The state is compared, not the display text, so the final-overtime and
                        // shootout labels apply whatever the Final long format reads.
                        if (game.state == "Final")
                        {
                            // A non-postseason shootout takes precedence. Otherwise segment 4
                            // gives Final(OT), and a postseason segment 5 gives Final(2OT) by
                            // default.
                            if (isShootout)
                            {
                                game.status = dictFormatStatusHockey["Final Shootout"].formatLong;
                                game.statusShort = dictFormatStatusHockey["Final Shootout"].formatShort;
                            }
                            else if (segmentNumber > 3)
                            {
                                if (segmentNumber==4)
                                {
                                    game.status = dictFormatStatus["Final Overtime"].formatLong;
                                    game.statusShort = dictFormatStatus["Final Overtime"].formatShort;
                                }
                                else
                                {
                                    var t = segmentNumber - 3;
                                    var statusLong = dictFormatStatus["Final Overtime 2, 3, 4,..."].formatLong;
                                    var statusShort = dictFormatStatus["Final Overtime 2, 3, 4,..."].formatShort;
                                    statusLong = statusLong.Replace("<n>", t.ToString());
                                    statusShort = statusShort.Replace("<n>", t.ToString());
                                    statusLong = statusLong.Replace("<nth>", listNth[t - 1]);
                                    statusShort = statusShort.Replace("<nth>", listNth[t - 1]);
                                    game.status = statusLong;
                                    game.statusShort = statusShort;
                                }
                            }
                        }
                        hockey.Add(game);
                    }
                    catch (Exception ex) { ErrorLog.Log(ErrorLogType.Error, "ReadHockeyScores(): " + ex.Message); }
                }
                // All parsed hockey games are sent together in one call.
                Globals.db.UpdateGames(hockey);
            }
            catch (Exception ex)
            {
                ErrorLog.Log(ErrorLogType.Error, "ReadHockeyScores(): " + ex.Message);
            }
        }

        /// <summary>
        /// Builds at most one Odds record per game element and sends them all to
        /// Globals.db.UpdateOdds. Each record comes from the game's first line that has a
        /// current-line, or otherwise an opening-line. The favourite named by fav-id decides which
        /// side receives the spread value and the favourite prices.
        /// </summary>
        private static void ReadOdds(XElement xGames)
        {
            try
            {
                // league comes from the game's sport attribute and is copied unchanged into
                // leagueName. Team ids stay strings so they can be compared directly with fav-id.
                // As in the score readers, Count() runs this projection for every game, so one
                // failing gamecode cast drops the batch.
                var qgames = from item in xGames.Descendants("game")
                             select new
                             {
                                 league = (string)item.Attribute("sport"),
                                 gamecode = (long)item.Element("gamecode").Attribute("code"),
                                 vteamID = (string)item.Element("visiting-team").Element("team-code").Attribute("id"),
                                 hteamID = (string)item.Element("home-team").Element("team-code").Attribute("id"),
                                 lines = item.Element("lines"),
                                 vteam = item.Element("visiting-team"),
                                 hteam = item.Element("home-team"),
                             };
                if (qgames.Count() == 0)
                    return;

                var odds = new List<Odds>();
                foreach (var item in qgames)
                {
                    try
                    {
                        // The break after odds.Add stops at the first line that produced a record,
                        // so each game yields at most one Odds. A game whose lines all lack both
                        // elements yields none.
                        foreach (var line in item.lines.Descendants("line"))
                        {
                            // current-line takes precedence, and opening-line is the fallback.
                            var currentLine = line.Element("current-line");
                            if (currentLine == null)
                                currentLine = line.Element("opening-line");
                            // A line with neither a current nor an opening line is skipped, and
                            // the next line is tried.
                            if (currentLine == null)
                                continue;
                            var odd = new Odds();
                            odd.leagueName = item.league;
                            odd.datafeedId = item.gamecode;

                            // Removes every occurrence of the prefixes (L) and (R) with their
                            // trailing space, so (R) followed by a name becomes just the name. A
                            // pitcher element without a name attribute gives null and throws into
                            // the per-game catch.
                            if (item.vteam.Element("starting-pitcher") != null)
                            {
                                odd.vStartingPitcher = (string)item.vteam.Element("starting-pitcher").Attribute("name");
                                odd.vStartingPitcher = odd.vStartingPitcher.Replace("(L) ", string.Empty);
                                odd.vStartingPitcher = odd.vStartingPitcher.Replace("(R) ", string.Empty);
                            }
                            if (item.hteam.Element("starting-pitcher") != null)
                            {
                                odd.hStartingPitcher = (string)item.hteam.Element("starting-pitcher").Attribute("name");
                                odd.hStartingPitcher = odd.hStartingPitcher.Replace("(L) ", string.Empty);
                                odd.hStartingPitcher = odd.hStartingPitcher.Replace("(R) ", string.Empty);
                            }
                            odd.total = (string)currentLine.Attribute("total");

                            // With an empty fav-id, only the pitchers and total are set, and the
                            // record is still added.
                            var id = (string)currentLine.Attribute("fav-id");
                            if (id.Length > 0)
                            {
                                // When the visitor is the favourite, the visitor's spread value is
                                // fav-pts. The home spread is the same text with every minus sign
                                // turned into a plus, so -3.5 becomes +3.5. Only vOdds is set
                                // among the two plain odds fields.
                                if (id == item.vteamID)
                                {
                                    // For the two sport values in this check, the favourite's odds
                                    // come from away-money; for any other sport they come from
                                    // fav-pts.
                                    if (item.league == "NHL" || item.league == "MLB")
                                    {
                                        odd.vOdds = (string)currentLine.Attribute("away-money");
                                    }
                                    else
                                    {
                                        odd.vOdds = (string)currentLine.Attribute("fav-pts");
                                    }
                                    odd.vSpreadValue = (string)currentLine.Attribute("fav-pts");
                                    odd.hSpreadValue = odd.vSpreadValue.Replace("-", "+");
                                    odd.vSpreadOdds = (string)currentLine.Attribute("fav-money");
                                    odd.hSpreadOdds = (string)currentLine.Attribute("underdog-money");
                                }
                                else if (id == item.hteamID)
                                {
                                    // Mirror of the visitor branch, using home-money for the two
                                    // sport values in the check. The visitor's spread is the home
                                    // favourite's value with minus signs turned into plus.
                                    if (item.league == "NHL" || item.league == "MLB")
                                    {
                                        odd.hOdds = (string)currentLine.Attribute("home-money");
                                    }
                                    else
                                    {
                                        odd.hOdds = (string)currentLine.Attribute("fav-pts");
                                    }
                                    odd.hSpreadValue = (string)currentLine.Attribute("fav-pts");
                                    odd.vSpreadValue = odd.hSpreadValue.Replace("-", "+");
                                    odd.hSpreadOdds = (string)currentLine.Attribute("fav-money");
                                    odd.vSpreadOdds = (string)currentLine.Attribute("underdog-money");
                                }
                                // Money and totals are set whenever fav-id is non-empty, even when
                                // it matches neither team id. With a total of 47.5, the values are
                                // O 47.5 and U 47.5.
                                odd.vMoneyOdds = (string)currentLine.Attribute("away-money");
                                odd.hMoneyOdds = (string)currentLine.Attribute("home-money");
                                odd.totalOverValue = "O " + odd.total;
                                odd.totalUnderValue = "U " + odd.total;
                                odd.totalOverOdds = (string)currentLine.Attribute("over-money");
                                odd.totalUnderOdds = (string)currentLine.Attribute("under-money");
                            }
                            odds.Add(odd);
                            break;
                        }
                    }
                    catch (Exception ex) { ErrorLog.Log(ErrorLogType.Error, "ReadOdds(): " + ex.Message); }
                }
                // Sent once for the whole document; games that threw are absent.
                Globals.db.UpdateOdds(odds);
            }
            catch (Exception ex)
            {
                ErrorLog.Log(ErrorLogType.Error, "ReadOdds(): " + ex.Message);
            }
        }
    }
}
