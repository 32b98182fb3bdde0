/*
 * Status result carrying a list of TickerMessage entries. The constructor stores the given list
 * reference directly, without copying it or checking it for null.
 */
using System.Collections.Generic;
using System.Net;
using VallaRel.Webservice.Model;

namespace VallaRel.Webservice.Response
{
    public class TickerMessageResponse : BaseResponse
    {
        public List<TickerMessage> TickerMessages { get; }

        public TickerMessageResponse(HttpStatusCode statusCode, string statusText, List<TickerMessage> messages) : base(statusCode, statusText)
        {
            this.TickerMessages = messages;
        }
    }
}
