/*
 * Status result carrying the list of Match entries. The list is stored by reference as passed in,
 * with no copy or null check.
 */
using System.Collections.Generic;
using System.Net;
using VallaRel.Webservice.Model;

namespace VallaRel.Webservice.Response
{
    public class MatchesResponse : BaseResponse
    {
        public List<Match> Matches { get; }

        public MatchesResponse(HttpStatusCode statusCode, string statusText, List<Match> matches) : base(statusCode, statusText)
        {
            this.Matches = matches;
        }
    }
}
