/*
 * Base for the webservice result types. It pairs an HTTP status code with its text and judges
 * success from the code alone.
 */
using System.Net;

namespace VallaRel.Webservice.Response
{
    public class BaseResponse
    {
        public HttpStatusCode StatusCode { get; }
        public string StatusText { get; }

        public BaseResponse(HttpStatusCode statusCode, string statusText)
        {
            this.StatusCode = statusCode;
            this.StatusText = statusText;
        }

        /// <summary>
        /// Only 200 OK and 204 No Content count as success; any other 2xx code, such as 201
        /// Created, returns false.
        /// </summary>
        public bool IsSuccessStatusCode()
        {
            return this.StatusCode == HttpStatusCode.OK || this.StatusCode == HttpStatusCode.NoContent;
        }
    }
}
