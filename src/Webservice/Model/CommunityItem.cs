/*
 * Read-only record of one entry's rating and rank before and after a change. Newtonsoft.Json fills
 * the private fields from the JSON keys in their JsonProperty attributes. Callers can only read
 * the values back through the getters.
 */
using Newtonsoft.Json;
using System;

namespace VallaRel.Webservice.Model
{
    [JsonObject]
    public class CommunityItem
    {
        [JsonProperty("name")]
        private String name;

        [JsonProperty("neu_ttr")]
        private int ttrNew;

        [JsonProperty("neu_rang")]
        private int newRang;

        [JsonProperty("alt_ttr")]
        private int ttrOld;

        [JsonProperty("alt_rang")]
        private int oldRang;

        /// <summary>
        /// Kept as a string, not a number, so the text under "diff" is passed on unchanged. No code
        /// here computes it from the two rating values.
        /// </summary>
        [JsonProperty("diff")]
        private String difference;

        /// <summary>
        /// No property has a setter, so after deserialization an instance never changes.
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
        }

        public int TTRNew
        {
            get
            {
                return ttrNew;
            }
        }

        public int TTROld
        {
            get
            {
                return ttrOld;
            }
        }

        public int RangNew
        {
            get
            {
                return newRang;
            }
        }

        public int RangOld
        {
            get
            {
                return oldRang;
            }
        }

        public string Difference
        {
            get
            {
                return difference;
            }
        }
    }
}
