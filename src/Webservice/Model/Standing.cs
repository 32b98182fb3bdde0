/*
 * Holds one row of a standings table read from JSON. Json.NET fills the private fields through
 * their JsonProperty keys, and the public properties only read them, so values come solely from
 * deserialization. The counts are nullable ints, so a missing or null field stays null rather than
 * turning into zero. Games, difference and points stay strings and pass through unparsed.
 */
using Newtonsoft.Json;

namespace VallaRel.Webservice.Model
{
    [JsonObject]
    public class Standing
    {
        #region Attributes
        [JsonProperty("position")]
        private int? position;

        [JsonProperty("team")]
        private string team;

        [JsonProperty("matches")]
        private int? matches;

        [JsonProperty("victories")]
        private int? victories;

        [JsonProperty("standoffs")]
        private int? standoffs;

        [JsonProperty("defeats")]
        private int? defeats;

        [JsonProperty("games")]
        private string games;

        [JsonProperty("difference")]
        private string difference;

        [JsonProperty("points")]
        private string points;
        #endregion

        #region Properties
        public int? Position
        {
            get { return this.position; }
        }

        public string Team
        {
            get { return this.team; }
        }

        public int? Matches
        {
            get { return this.matches; }
        }

        public int? Victories
        {
            get { return this.victories; }
        }

        public int? Standoffs
        {
            get { return this.standoffs; }
        }

        public int? Defeats
        {
            get { return this.defeats; }
        }

        public string Games
        {
            get { return this.games; }
        }

        public string Difference
        {
            get { return this.difference; }
        }

        public string Points
        {
            get { return this.points; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Parameterless constructor lets Json.NET create the object before it sets the fields.
        /// </summary>
        public Standing()
        { }
        #endregion
    }
}
