/*
 * A separate message-less exception subtype, so callers can catch this case apart from others.
 */
using System;

namespace VallaRel.Webservice.Exception
{
    class NotAuthorizedException : System.Exception
    {
        public NotAuthorizedException() : base() { }
    }
}
