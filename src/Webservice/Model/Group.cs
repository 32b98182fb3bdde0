/*
 * Labelled group of teams read from JSON. The Team objects are nested under "teams", next to an
 * integer position.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace VallaRel.Webservice.Model
{
    [JsonObject]
    public class Group
    {
        [JsonProperty("label")]
        private string label;

        [JsonProperty("position")]
        private int position;

        [JsonProperty("teams")]
        private List<Team> teams;

        public string Label
        {
            get
            {
                return label;
            }
        }

        public int Position
        {
            get
            {
                return position;
            }
        }

        /// <summary>
        /// Returns the field's own list instance, so a caller that changes the list changes this
        /// group.
        /// </summary>
        public List<Team> Teams
        {
            get
            {
                return teams;
            }
        }
    }
}
