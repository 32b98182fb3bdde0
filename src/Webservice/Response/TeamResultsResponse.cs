/*
 * Status result carrying a single Team object, stored exactly as passed in with no null check.
 */
using System.Net;
using VallaRel.Webservice.Model;

namespace VallaRel.Webservice.Response
{
    public class TeamResultsResponse : BaseResponse
    {
        public Team Team { get; }

        public TeamResultsResponse(HttpStatusCode statusCode, string statusText, Team team) : base(statusCode, statusText)
        {
            this.Team = team;
        }
    }
}
