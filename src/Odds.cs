/*
 * Per-game betting record identified by datafeedId. It holds moneyline, spread and total lines
 * plus the starting pitchers for each side, all kept as strings.
 */
namespace DBUpdater
{
    public class Odds
    {
        /// <summary>
        /// Unlike the other string fields, this one has no initializer, so it is null until
        /// assigned.
        /// </summary>
        public string leagueName;
        public string vOdds = string.Empty;
        public string hOdds = string.Empty;
        public string total = string.Empty;
        public long datafeedId;
        public string vStartingPitcher = string.Empty;
        public string hStartingPitcher = string.Empty;
        // Moneyline
        public string vMoneyOdds = string.Empty;
        public string hMoneyOdds = string.Empty;
        // Spread
        public string vSpreadValue = string.Empty;
        public string hSpreadValue = string.Empty;
        public string vSpreadOdds = string.Empty;
        public string hSpreadOdds = string.Empty;
        // Total
        public string totalOverValue = string.Empty;
        public string totalUnderValue = string.Empty;
        public string totalOverOdds = string.Empty;
        public string totalUnderOdds = string.Empty;
    }
}
