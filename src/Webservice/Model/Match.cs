/*
 * Pairing of two teams read from JSON, which can also be built as a placeholder whose ID is -1.
 * Both label properties check that ID. For a real match they return the same "home - guest" text.
 * For the placeholder, MatchLabel gives fixed fallback text and MatchKey gives an empty string.
 */
using Newtonsoft.Json;
using System;

namespace VallaRel.Webservice.Model
{
    [JsonObject]
    public class Match
    {
        [JsonProperty("id")]
        private int id;

        [JsonProperty("date")]
        private DateTime date;

        /// <summary>
        /// A separate DateTime from date. This class never combines the two, so the date part of
        /// time and the time part of date are simply carried along.
        /// </summary>
        [JsonProperty("time")]
        private DateTime time;

        [JsonProperty("homeTeam")]
        private string homeTeam;

        [JsonProperty("guestTeam")]
        private string guestTeam;

        /// <summary>
        /// Newtonsoft.Json uses this public parameterless constructor, which leaves id at 0.
        /// </summary>
        public Match()
        {
        }

        /// <summary>
        /// Passing true marks the placeholder by setting id to -1. Passing false gives the same
        /// state as the parameterless constructor, with id 0 and empty fields.
        /// </summary>
        public Match(bool isDummy)
        {
            if (isDummy)
            { this.id = -1; }
        }

        public int ID
        {
            get
            {
                return id;
            }
        }

        public DateTime Date
        {
            get
            {
                return date;
            }
        }

        public DateTime Time
        {
            get
            {
                return time;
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

        public string MatchLabel
        {
            get
            {
                if (this.ID != -1)
                {
                    return this.HomeTeam + " - " + this.GuestTeam;
                }
                return "Keine Begegnung";
            }
        }

        /// <summary>
        /// For home team A and guest team B both properties yield "A - B". They differ only for the
        /// -1 placeholder.
        /// </summary>
        public string MatchKey
        {
            get
            {
                if (this.ID != -1)
                {
                    return this.HomeTeam + " - " + this.GuestTeam;
                }
                return "";
            }
        }

    }
}
