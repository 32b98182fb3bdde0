/*
 * Status result carrying a list of NewsArticle entries. The constructor stores the given list
 * reference directly, without copying or checking it for null.
 */
using System.Collections.Generic;
using System.Net;
using VallaRel.Webservice.Model;

namespace VallaRel.Webservice.Response
{
    public class NewsArticleResponse : BaseResponse
    {
        public List<NewsArticle> Articles { get; }

        public NewsArticleResponse(HttpStatusCode statusCode, string statusText, List<NewsArticle> articleList) : base(statusCode, statusText)
        {
            this.Articles = articleList;
        }
    }
}
