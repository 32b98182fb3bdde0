/*
 * Status result for a credentials check. The credentials count as valid only when the status is
 * exactly 200 OK.
 */
using System.Net;

namespace VallaRel.Webservice.Response
{
    public class TestCredentialsResponse : BaseResponse
    {
        private bool isValid;

        public TestCredentialsResponse(HttpStatusCode statusCode, string statusText) : base(statusCode, statusText)
        {
            // Fixed at construction. Unlike IsSuccessStatusCode, a 204 No Content does not count
            // as valid here.
            this.isValid = statusCode == HttpStatusCode.OK;
        }

        public bool IsValid()
        {
            return this.isValid;
        }
    }
}
