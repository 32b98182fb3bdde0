/*
 * Links a Player to a numbered line-up slot and a flag, all read from JSON. The slot number is
 * shifted by one when read, and a label string is built from the shifted number.
 */
using Newtonsoft.Json;
using VallaRel.Utilities;

namespace VallaRel.Webservice.Model
{
    [JsonObject]
    public class PlayerTeam
    {
        [JsonProperty("position")]
        private int position;

        [JsonProperty("stamm")]
        private bool stamm;

        [JsonProperty("player")]
        private Player player;

        public int Position
        {
            get
            {
                // Adds one to the stored value, so a JSON position of 0 is reported as 1.
                // PositionString, which reads this property, then gives "Position 1".
                return this.position + 1;
            }
        }

        public bool Stamm
        {
            get
            {
                return stamm;
            }
        }

        public Player Player
        {
            get
            {
                return this.player;
            }
        }

        public string PositionString
        {
            get
            {
                return "Position " + this.Position.ToString();
            }
        }
    }
}
