/*
 * Represents an account deserialized from JSON, with its roles as a nested list. Json.NET sets the
 * private fields through their JsonProperty keys. The getters only return them, so the rest of the
 * code cannot modify an instance except through the returned roles list.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace VallaRel.Webservice.Model
{
    [JsonObject]
    public class User
    {
        #region Attributes
        /// <summary>
        /// Defaults to 0 when the key is absent from the JSON.
        /// </summary>
        [JsonProperty("id")]
        private int id;

        [JsonProperty("username")]
        private string username;

        [JsonProperty("email")]
        private string email;

        [JsonProperty("fullname")]
        private string fullname;

        [JsonProperty("msisdn")]
        private string msisdn;

        [JsonProperty("roles")]
        private List<Role> roles;
        #endregion

        #region Properties
        public int ID
        {
            get { return id; }
        }

        public string Username
        {
            get { return username; }
        }

        public string Email
        {
            get { return email; }
        }

        public string FullName
        {
            get { return fullname; }
        }

        public string Msisdn
        {
            get { return msisdn; }
        }

        public List<Role> Roles
        {
            get { return roles; }
        }
        #endregion
    }
}
