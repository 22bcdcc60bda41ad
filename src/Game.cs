/*
 * Mutable record for one game's live state, with fields for several sports side by side: a
 * baseball count and base runners, football possession and down, and hockey shots and power plays.
 * Side-specific values come in v/h pairs, and scores and clocks are held as strings. The
 * constructor sets only the league and sport, leaving everything else to be filled in later.
 */
using System;

namespace DBUpdater
{
    public class Game
    {
        public long datafeedId;
        public DateTime gamestart;

        public string leagueName = string.Empty;
        public string vNickname = string.Empty;
        public string hNickname = string.Empty;

        public string vCity = string.Empty;
        public string hCity = string.Empty;
        /// <summary>
        /// -1 means no team ID has been assigned yet.
        /// </summary>
        public int vTeamID = -1;
        public int hTeamID = -1;
        public string vTeam = string.Empty;
        public string hTeam = string.Empty;

        public string vScore = string.Empty;
        public string hScore = string.Empty;

        public string period = string.Empty;
        public string gameclock = string.Empty;

        /// <summary>
        /// Starts as "Pregame" until an update changes it.
        /// </summary>
        public string state = "Pregame";
        public string status = string.Empty;
        public string statusShort = string.Empty;
        public string sport = string.Empty;

        public string vRecord = string.Empty;
        public string hRecord = string.Empty;
        public string vRank = string.Empty;
        public string hRank = string.Empty;

        public string outs = string.Empty;
        public string balls = string.Empty;
        public string strikes = string.Empty;
        public string currentBatterLastname = string.Empty;
        public string currentBatterFirstname = string.Empty;
        public bool doubleHeaderGame1 = false;
        public bool doubleHeaderGame2 = false;
        public bool runnerAt1st = false;
        public bool runnerAt2nd = false;
        public bool runnerAt3rd = false;
        public string vHits = string.Empty;
        public string hHits = string.Empty;
        public string vErrors = string.Empty;
        public string hErrors = string.Empty;

        public bool vPossession = true;
        /// <summary>
        /// -1 marks no known field position, the same unset sentinel the team IDs use.
        /// </summary>
        public int yardsFromGoal = -1;
        public string down = string.Empty;

        public string vshots = string.Empty;
        public string hshots = string.Empty;

        public string vpowerplay = string.Empty;
        public string hpowerplay = string.Empty;

        public Game(string leagueName, string sport)
        {
            this.leagueName = leagueName;
            this.sport = sport;
        }
    }
}
