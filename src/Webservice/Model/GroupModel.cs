/*
 * Team list that also carries a label and a position, both set only through the constructor.
 * Because it is a List<Team> itself, the teams are added and iterated directly on the instance.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace VallaRel.Webservice.Model
{
    class GroupModel : List<Team>
    {
        [JsonProperty("label")]
        private string label;

        [JsonProperty("position")]
        private int position;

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
        /// Label and position are fixed here. Teams are added afterwards through the inherited List
        /// methods.
        /// </summary>
        public GroupModel(string label, int position)
        {
            this.label = label;
            this.position = position;
        }

        public static IList<GroupModel> All { get; private set; }
    }
}
