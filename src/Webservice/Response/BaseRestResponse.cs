/*
 * Extends the base status result with the raw response body as an unparsed string, set once in the
 * constructor.
 */
using System.Net;

namespace VallaRel.Webservice.Response
{
    public class BaseRestResponse : BaseResponse
    {
        public string ResponseContent { get; }

        public BaseRestResponse(HttpStatusCode statusCode, string statusText, string responseContent) : base(statusCode, statusText)
        {
            this.ResponseContent = responseContent;
        }
    }
}
