/*
 * Carries one ticker entry from JSON: its creation time, text, match label and author as a nested
 * User. Json.NET fills the private fields by key, and the read-only properties expose them.
 */
using System;
using Newtonsoft.Json;

namespace VallaRel.Webservice.Model
{
    [JsonObject]
    public class TickerMessage
    {
        #region Attributes
        /// <summary>
        /// A missing createdAt leaves DateTime.MinValue.
        /// </summary>
        [JsonProperty("createdAt")]
        private DateTime createdAt;
        
        [JsonProperty("message")]
        private string message;
        
        [JsonProperty("match")]
        private string match;

        [JsonProperty("author")]
        private User author;
        #endregion

        #region Properties
        public DateTime CreatedAt
        {
            get { return createdAt; }
        }

        public string Message
        {
            get { return message; }
        }

        public string Match
        {
            get { return match; }
        }

        public User Author
        {
            get { return author; }
        }
        #endregion
    }
}
