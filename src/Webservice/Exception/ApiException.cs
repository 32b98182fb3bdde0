/*
 * An exception subtype with only a parameterless constructor, so it carries no message.
 */
using System;

namespace VallaRel.Webservice.Exception
{
    class ApiException : System.Exception
    {

        public ApiException() : base() { }
    }
}
