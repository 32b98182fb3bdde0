/*
 * Maps a team record from JSON, including its standings rows, game list and player links. Json.NET
 * writes the private fields by their JsonProperty keys, and the properties expose them read-only.
 * The getters return the same list instances, so a caller editing a list changes the team itself.
 * A key absent from the JSON leaves its list null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace VallaRel.Webservice.Model
{
    [JsonObject]
    public class Team
    {
        #region Attributes
        /// <summary>
        /// Unlike the nullable counts in Standing, id and position default to 0 when missing.
        /// </summary>
        [JsonProperty("id")]
        private int id;

        [JsonProperty("label")]
        private string label;

        [JsonProperty("klasse")]
        private string klasse;

        [JsonProperty("position")]
        private int position;

        [JsonProperty("standings")]
        private List<Standing> standings;

        [JsonProperty("games")]
        private List<Game> games;

        [JsonProperty("player")]
        private List<PlayerTeam> playerTeam;
        #endregion

        #region Properties
        public int ID
        {
            get { return id; }
        }

        public string Label
        {
            get { return label; }
        }

        public string Klasse
        {
            get { return klasse; }
        }

        public int Position
        {
            get { return position; }
        }

        public List<Standing> Standings
        {
            get { return standings; }
        }
        
        public List<Game> Games
        {
            get { return games; }
        }

        public List<PlayerTeam> PlayerTeam
        {
            get { return playerTeam; }
        }
        #endregion
    }
}
