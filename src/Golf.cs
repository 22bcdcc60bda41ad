/*
 * Data holders for a golf tournament snapshot. A Golf record holds the tournament name, status,
 * current round and a round count that defaults to four, plus a list of Golfer rows with scores
 * and places kept as strings.
 */
using System;
using System.Collections.Generic;

namespace DBUpdater
{
    public class Golf
    {
        public string organization = string.Empty;
        public string tournament = string.Empty;
        public string tournamentShort = string.Empty;
        public string status = string.Empty;
        public string round = string.Empty;
        public int rounds = 4;
        public List<Golfer> golfers = new List<Golfer>();
    }

    public class Golfer
    {
        public int id;
        public string fname = string.Empty;
        public string lname = string.Empty;
        public string country = string.Empty;
        /// <summary>
        /// DateTime.MinValue stands for no tee time known.
        /// </summary>
        public DateTime teeTime = DateTime.MinValue;
        public string currentHole = string.Empty;
        public string score = string.Empty;
        public string place = string.Empty;
        public string status = string.Empty;
        public string round = string.Empty;
        public string currentRoundScore = string.Empty;
        public bool madeCut = true;
        public bool playoff = false;
    }
}
