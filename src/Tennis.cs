/*
 * Data holders for a tennis tournament. A Tennis record holds names and a list of Match entries,
 * each pairing two sides, t1 and t2, with one player's name, seed and gender per side, up to five
 * set scores as strings, and a won flag per side.
 */
using System;
using System.Collections.Generic;

namespace DBUpdater
{
    public class Tennis
    {
        public string organization = string.Empty;
        public string tournament = string.Empty;
        public string tournamentShort = string.Empty;
        public List<Match> matches = new List<Match>();
    }

    public class Match
    {
        public long gamecode;
        /// <summary>
        /// Defaults to the time the Match is constructed, and status starts as "Final", so both
        /// read as set before any data is filled in.
        /// </summary>
        public DateTime gamestart = DateTime.Now;
        public string status = "Final";
        public string roundname = string.Empty;
        public int round = 1;
        public long t1id = 0;
        public string t1seed = string.Empty;
        public string t1p1fname = string.Empty;
        public string t1p1lname = string.Empty;
        public string t1p1gender = string.Empty;
        public long t2id = 0;
        public string t2seed = string.Empty;
        public string t2p1fname = string.Empty;
        public string t2p1lname = string.Empty;
        public string t2p1gender = string.Empty;

        public string t1set1 = string.Empty;
        public string t1set2 = string.Empty;
        public string t1set3 = string.Empty;
        public string t1set4 = string.Empty;
        public string t1set5 = string.Empty;
        public string t2set1 = string.Empty;
        public string t2set2 = string.Empty;
        public string t2set3 = string.Empty;
        public string t2set4 = string.Empty;
        public string t2set5 = string.Empty;

        public bool t1won = false;
        public bool t2won = false;
    }
}
