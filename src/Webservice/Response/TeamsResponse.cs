/*
 * Status result carrying the list of Group objects, each holding its own teams. The list is stored
 * by reference as passed in.
 */
using System.Collections.Generic;
using System.Net;
using VallaRel.Webservice.Model;

namespace VallaRel.Webservice.Response
{
    public class TeamsResponse : BaseResponse
    {
        public List<Group> Groups { get; }

        public TeamsResponse(HttpStatusCode statusCode, string statusText, List<Group> groups) : base(statusCode, statusText)
        {
            this.Groups = groups;
        }
    }
}
