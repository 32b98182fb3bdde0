/*
 * Role entry read from JSON, holding an id, a name and a role string. The role string is exposed
 * as RoleName, since C# does not allow a member named Role inside class Role.
 */
using Newtonsoft.Json;
using System;
using VallaRel.Utilities;

namespace VallaRel.Webservice.Model
{
    [JsonObject]
    public class Role
    {
        [JsonProperty("id")]
        private int id;

        [JsonProperty("name")]
        private String name;

        [JsonProperty("role")]
        private String role;

        public int ID
        {
            get
            {
                return id;
            }
        }

        public String Name
        {
            get
            {
                return this.name;
            }
        }

        public String RoleName
        {
            get
            {
                return this.role;
            }
        }
    }
}
