/*
 * One fixture row read from JSON. Every value, including date, time and result, is kept as the raw
 * string from the service. No parsing or formatting happens here, so callers get the text exactly
 * as sent.
 */
using System;
using Newtonsoft.Json;

namespace VallaRel.Webservice.Model
{
    [JsonObject]
    public class Game
    {
        [JsonProperty("dayOfWeek")]
        private string dayOfWeek;

        [JsonProperty("date")]
        private string date;

        [JsonProperty("time")]
        private string time;

        /// <summary>
        /// A string rather than a number, so the value is passed through without being checked or
        /// converted.
        /// </summary>
        [JsonProperty("locationNumber")]
        private string locationNumber;

        [JsonProperty("homeTeam")]
        private string homeTeam;

        [JsonProperty("guestTeam")]
        private string guestTeam;

        /// <summary>
        /// Kept as text; this class never splits it into separate scores.
        /// </summary>
        [JsonProperty("result")]
        private string result;

        public string DayOfWeek
        {
            get
            {
                return dayOfWeek;
            }
        }

        public string Date
        {
            get
            {
                return date;
            }
        }

        public string Time
        {
            get
            {
                return time;
            }
        }

        public string LocationNumber
        {
            get
            {
                return locationNumber;
            }
        }

        public string HomeTeam
        {
            get
            {
                return homeTeam;
            }
        }

        public string GuestTeam
        {
            get
            {
                return guestTeam;
            }
        }

        public string Result
        {
            get
            {
                return result;
            }
        }
    }
}
