/*
 * Wraps the club REST API behind one lazily created instance that shares a single HttpClient
 * asking for JSON. Each public method builds query or form parameters and calls the four-argument
 * SendAsync. When the response reports success, it parses the JSON body with Newtonsoft, usually
 * taking one named array and converting it into model objects. It then returns a typed response
 * carrying the status code, the reason phrase and that data, or null data on failure. SendAsync
 * turns a 401 into NotAuthorizedException and the listed transport and argument errors into
 * ApiException.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using VallaRel.Utilities;
using VallaRel.Webservice.Exception;
using VallaRel.Webservice.Model;
using VallaRel.Webservice.Response;

namespace VallaRel.Webservice
{
    class Webservice
    {
        /// <summary>
        /// Read once, when the type is initialised, from VALLAREL_API_URL, with a built-in default.
        /// Paths such as "news" are appended directly, so the base must end with a slash.
        /// </summary>
        private static readonly string ENDPOINT_URL = Environment.GetEnvironmentVariable("VALLAREL_API_URL") ?? "https://api.clubhouse-app.example/api/v1/";
        private const string CONTENT_TYPE_JSON = "application/json";
        /// <summary>
        /// Built in the constructor and reused for every request made through the instance.
        /// </summary>
        private HttpClient httpClient;

        private static Webservice instance = null;

        /// <summary>
        /// The first call creates the instance; later calls return that same object and its shared
        /// HttpClient.
        /// </summary>
        public static Webservice GetInstance()
        {
            if (instance == null)
            {
                instance = new Webservice();
            }
            return instance;
        }

        private Webservice()
        {
            httpClient = GetHttpClient();
        }

        /// <summary>
        /// Posts the credentials as form fields to user-check. The response body is ignored, and
        /// only the status code and reason phrase are returned.
        /// </summary>
        public async Task<TestCredentialsResponse> TestCredentials(string username, string password)
        {
            Dictionary<string, string> requestParameter = new Dictionary<string, string>();
            requestParameter.Add("username", username);
            requestParameter.Add("password", password);

            var restResponse = await SendAsync("POST", "user-check", null, requestParameter);
            
            return new TestCredentialsResponse(restResponse.StatusCode, restResponse.StatusText);
        }

        /// <summary>
        /// A value of -1 (the default) leaves that parameter out, while 0 or higher is sent. For
        /// example, (20, 10) gives "news?offset=20&amp;limit=10". With both left at -1, the empty
        /// dictionary still produces "news?".
        /// </summary>
        public async Task<NewsArticleResponse> GetNewsArticles(int offset = -1, int limit = -1)
        {
            Dictionary<string, string> requestParameter = new Dictionary<string, string>();

            if(offset > -1)
            {
                requestParameter.Add("offset", offset.ToString());
            }
            if (limit > -1)
            {
                requestParameter.Add("limit", limit.ToString());
            }

            var restResponse = await SendAsync("GET", "news", requestParameter);
            
            if(restResponse.IsSuccessStatusCode())
            {
                // On success, the "news" array in the body becomes the article list; otherwise the
                // list is null and only the status is kept.
                List<NewsArticle> results = JObject.Parse(restResponse.ResponseContent).SelectToken("news").ToObject<List<NewsArticle>>();
                return new NewsArticleResponse(restResponse.StatusCode, restResponse.StatusText, results);
            }
            return new NewsArticleResponse(restResponse.StatusCode, restResponse.StatusText, null);
        }

        /// <summary>
        /// Same offset and limit handling as GetNewsArticles, reading the "events" array instead.
        /// </summary>
        public async Task<EventArticleResponse> GetEventArticles(int offset = -1, int limit = -1)
        {
            Dictionary<string, string> requestParameter = new Dictionary<string, string>();

            if (offset > -1)
            {
                requestParameter.Add("offset", offset.ToString());
            }

            if (limit > -1)
            {
                requestParameter.Add("limit", limit.ToString());
            }

            var restResponse = await SendAsync("GET", "events", requestParameter);
            
            if (restResponse.IsSuccessStatusCode())
            {
                List<EventArticle> results = JObject.Parse(restResponse.ResponseContent).SelectToken("events").ToObject<List<EventArticle>>();
                return new EventArticleResponse(restResponse.StatusCode, restResponse.StatusText, results);
            }
            return new EventArticleResponse(restResponse.StatusCode, restResponse.StatusText, null);
        }

        /// <summary>
        /// Sends no parameters and maps the "groups" array to Group objects.
        /// </summary>
        public async Task<TeamsResponse> GetTeams()
        {
            var restResponse = await SendAsync("GET", "teams");

            if (restResponse.IsSuccessStatusCode() )
            {
                List<Group> groups = JObject.Parse(restResponse.ResponseContent).SelectToken("groups").ToObject<List<Group>>();
                return new TeamsResponse(restResponse.StatusCode, restResponse.StatusText, groups);
            }
            return new TeamsResponse(restResponse.StatusCode, restResponse.StatusText, null);
        }

        /// <summary>
        /// The team ID becomes part of the path, as "team/" + ID. The whole body, not a named
        /// token, is mapped to one Team.
        /// </summary>
        public async Task<TeamResultsResponse> GetTeamResults(Team team)
        {
            var restResponse = await SendAsync("GET", "team/" + team.ID);

            if (restResponse.IsSuccessStatusCode())
            {
                Team results = JObject.Parse(restResponse.ResponseContent).ToObject<Team>();
                return new TeamResultsResponse(restResponse.StatusCode, restResponse.StatusText, results);
            }
            return new TeamResultsResponse(restResponse.StatusCode, restResponse.StatusText, null);
        }

        /// <summary>
        /// Posts the account credentials stored through AccountUtilities as form fields and reads
        /// the "community" array.
        /// </summary>
        public async Task<CommunityResponse> GetCommunityData()
        {
            Dictionary<string, string> requestParameter = new Dictionary<string, string>();
            requestParameter.Add("username", AccountUtilities.GetAccountUsername());
            requestParameter.Add("password", AccountUtilities.GetAccountPassword());

            var restResponse = await SendAsync("POST", "community", null, requestParameter);

            if (restResponse.IsSuccessStatusCode())
            {
                List<CommunityItem> results = JObject.Parse(restResponse.ResponseContent).SelectToken("community").ToObject<List<CommunityItem>>();
                return new CommunityResponse(restResponse.StatusCode, restResponse.StatusText, results);
            }
            return new CommunityResponse(restResponse.StatusCode, restResponse.StatusText, null);
        }

        /// <summary>
        /// Reads the "messages" array from the ticker path; WriteTicker posts to the same path.
        /// </summary>
        public async Task<TickerMessageResponse> GetTickerMessages()
        {
            var restResponse = await SendAsync("GET", "ticker");

            if (restResponse.IsSuccessStatusCode())
            {
                List<TickerMessage> results = JObject.Parse(restResponse.ResponseContent).SelectToken("messages").ToObject<List<TickerMessage>>();
                return new TickerMessageResponse(restResponse.StatusCode, restResponse.StatusText, results);
            }
            return new TickerMessageResponse(restResponse.StatusCode, restResponse.StatusText, null);
        }

        /// <summary>
        /// Maps the "matches" array to Match objects.
        /// </summary>
        public async Task<MatchesResponse> GetMatches()
        {
            var restResponse = await SendAsync("GET", "matches");

            if (restResponse.IsSuccessStatusCode())
            {
                List<Match> results = JObject.Parse(restResponse.ResponseContent).SelectToken("matches").ToObject<List<Match>>();
                return new MatchesResponse(restResponse.StatusCode, restResponse.StatusText, results);
            }
            return new MatchesResponse(restResponse.StatusCode, restResponse.StatusText, null);
        }

        /// <summary>
        /// Posts the credentials, the match and the message as form fields. The result is only
        /// whether the status reported success.
        /// </summary>
        public async Task<bool> WriteTicker(string username, string password, string match, string message)
        {
            Dictionary<string, string> requestParameter = new Dictionary<string, string>();
            requestParameter.Add("username", username);
            requestParameter.Add("password", password);
            requestParameter.Add("match", match);
            requestParameter.Add("message", message);

            var restResponse = await SendAsync("POST", "ticker", null, requestParameter);

            return restResponse.IsSuccessStatusCode();
        }

        /// <summary>
        /// These overloads pass null for the parts they omit. A null query adds no "?", and a null
        /// form adds no request body.
        /// </summary>
        protected async Task<BaseRestResponse> SendAsync(string method, string url)
        {
            return await SendAsync(method, url, null);
        }

        protected async Task<BaseRestResponse> SendAsync(string method, string url, Dictionary<string, string> queryParameter)
        {
            return await SendAsync(method, url, queryParameter, null);
        }

        /// <summary>
        /// Builds the URL and optional form body, sends the request, then returns the status code,
        /// the reason phrase and the body text when the response is JSON.
        /// </summary>
        protected async Task<BaseRestResponse> SendAsync(string method, string url, Dictionary<string, string> queryParameter, Dictionary<string, string> requestParameter)
        {
            string requestUrl = ENDPOINT_URL + url;

            if (queryParameter != null)
            {
                // A non-null but empty dictionary still appends "?", because buildQuery then
                // returns an empty string.
                requestUrl += "?" + buildQuery(queryParameter);
            }

            HttpRequestMessage httpRequest = new HttpRequestMessage(new HttpMethod(method), requestUrl);

            if (requestParameter != null)
            {
                FormUrlEncodedContent content = new FormUrlEncodedContent(requestParameter);
                content.Headers.ContentType = MediaTypeHeaderValue.Parse("application/x-www-form-urlencoded");
                httpRequest.Content = content;
            }

            try
            {
                var requestResponseMessage = await httpClient.SendAsync(httpRequest);
                var content = requestResponseMessage.Content;

                // Thrown before the content is checked. NotAuthorizedException is not among the
                // caught types below, so it reaches the caller.
                if (requestResponseMessage.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new NotAuthorizedException();
                }

                // The ?. covers a response with no Content-Type header. MediaType excludes
                // parameters, so "application/json; charset=utf-8" still counts as JSON. Any other
                // type returns null content.
                if (content.Headers.ContentType?.MediaType != CONTENT_TYPE_JSON)
                {
                    return new BaseRestResponse(requestResponseMessage.StatusCode, requestResponseMessage.ReasonPhrase, null);
                }

                // ConfigureAwait(false) lets the rest run without resuming on the captured
                // context.
                var responseContent = await content.ReadAsStringAsync().ConfigureAwait(false);

                return new BaseRestResponse(requestResponseMessage.StatusCode, requestResponseMessage.ReasonPhrase, responseContent);
            }
            catch (ArgumentNullException) // Null Paramater
            {
                // Each of these caught types is replaced by an ApiException created with no
                // arguments, so callers see one exception type for these request failures.
                throw new ApiException();
            }
            catch (InvalidOperationException) // The RequestUri must be an absolute URI
            {
                throw new ApiException();
            }
            catch (HttpRequestException) // The request failed due to an underlying issue such as network connectivity, DNS failure, server certificate validation or timeout.
            {
                throw new ApiException();
            }
            catch (InvalidCastException)
            {
                throw new ApiException();
            }
        }

        /// <summary>
        /// Keys are added as-is, and values are URL-encoded, so a space becomes "+". For example,
        /// {offset:"20", limit:"10"} builds "offset=20&amp;limit=10&amp;", and the final "&amp;" is
        /// then removed. An empty dictionary returns "".
        /// </summary>
        protected string buildQuery(Dictionary<string, string> queryParameter)
        {
            string rtnQuery = "";

            foreach (KeyValuePair<string, string> parameter in queryParameter)
            {
                rtnQuery += parameter.Key + "=" + WebUtility.UrlEncode(parameter.Value) + "&";
            }

            return rtnQuery.Length > 0 ? rtnQuery.Remove(rtnQuery.Length - 1) : rtnQuery;
        }

        /// <summary>
        /// Clearing Accept first leaves JSON as the only accepted media type on every request sent
        /// through this client.
        /// </summary>
        protected static HttpClient GetHttpClient()
        {
            HttpClient httpClient = new HttpClient();
            httpClient.DefaultRequestHeaders.Accept.Clear();
            httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue(CONTENT_TYPE_JSON));
            return httpClient;
        }
    }
}
