/*
 * Plain data holders for one race. An AutoRacing record carries race-wide laps, distance, start
 * time, name and status, plus a list of Driver entries whose positions and car numbers are kept as
 * strings.
 */
using System;
using System.Collections.Generic;

namespace DBUpdater
{
    public class AutoRacing
    {
        public int laps = 0;
        public int lapsCompleted = 0;
        public double distance = 0;
        public DateTime raceStart = DateTime.Now;
        public string name = string.Empty;
        public string race = string.Empty;
        public string status = string.Empty;
        public List<Driver> drivers = new List<Driver>();
    }

    public class Driver
    {
        public int id;
        public string fname = string.Empty;
        public string lname = string.Empty;
        public string carMake = string.Empty;
        public string polePosition = string.Empty;
        public string position = string.Empty;
        public string carNumber = string.Empty;
    }
}
