/*
 * Status result carrying the list of CommunityItem entries. The list is stored by reference as
 * passed in, with no copy or null check.
 */
using System.Collections.Generic;
using System.Net;
using VallaRel.Webservice.Model;

namespace VallaRel.Webservice.Response
{
    public class CommunityResponse : BaseResponse
    {
        public List<CommunityItem> Items { get; }

        public CommunityResponse(HttpStatusCode statusCode, string statusText, List<CommunityItem> items) : base(statusCode, statusText)
        {
            this.Items = items;
        }
    }
}
