/*
 * Status result carrying a list of EventArticle entries. The constructor stores the given list
 * reference directly, without copying or checking it for null.
 */
using System.Collections.Generic;
using System.Net;
using VallaRel.Webservice.Model;

namespace VallaRel.Webservice.Response
{
    public class EventArticleResponse : BaseResponse
    {
        public List<EventArticle> Articles { get; }

        public EventArticleResponse(HttpStatusCode statusCode, string statusText, List<EventArticle> articleList) : base(statusCode, statusText)
        {
            this.Articles = articleList;
        }
    }
}
