/*
 * Event post read from JSON and exposed read-only, plus two derived strings. One is a short
 * excerpt of the content. The other is a display date that shows either a single moment or a
 * start-to-end span, depending on whether a start time is present.
 */
using Newtonsoft.Json;
using System;
using VallaRel.Utilities;

namespace VallaRel.Webservice.Model
{
    [JsonObject]
    public class EventArticle
    {
        [JsonProperty("id")]
        private int id;

        [JsonProperty("publishedAt")]
        private DateTime publishedAt;

        /// <summary>
        /// Nullable, unlike eventDateTime. When it is null, only eventDateTime is shown, so that
        /// field serves as the sole or end time.
        /// </summary>
        [JsonProperty("eventDateTimeStart")]
        private DateTime? eventDateTimeStart;

        [JsonProperty("eventDateTime")]
        private DateTime eventDateTime;

        [JsonProperty("title")]
        private String title;

        [JsonProperty("content")]
        private String content;

        [JsonProperty("author")]
        private User author;

        public int ID
        {
            get
            {
                return id;
            }
        }

        public DateTime PublishedAt
        {
            get
            {
                return this.publishedAt;
            }
        }

        public DateTime? EventDateTimeStart
        {
            get
            {
                return this.eventDateTimeStart;
            }
        }

        public DateTime EventDateTime
        {
            get
            {
                return this.eventDateTime;
            }
        }

        public String Title
        {
            get
            {
                return this.title;
            }
        }

        public String Content
        {
            get
            {
                return this.content;
            }
        }

        public User Author
        {
            get
            {
                return this.author;
            }
        }

        /// <summary>
        /// Recomputed from content on every read through the GetExcerpt extension in
        /// VallaRel.Utilities; nothing is cached.
        /// </summary>
        public string Excerpt
        {
            get
            {
                return this.content.GetExcerpt();
            }
        }

        /// <summary>
        /// Example: a start at 18:00 and an event time of 22:00 give "dd.MM.yyyy 18:00 - dd.MM.yyyy
        /// 22:00" with both dates filled in. Without a start, only the second part is returned.
        /// </summary>
        public string EventDateTimeFormatted
        {
            get
            {
                string result = "";

                if(this.EventDateTimeStart.HasValue)
                {
                    // String.Format prints the nullable's value. The " - " separator is added only
                    // in this branch, so a missing start leaves no dangling dash. In .NET custom
                    // formats the colon is the current culture's time separator, while the dots
                    // are literal.
                    result += String.Format("{0:dd.MM.yyyy HH:mm}", this.EventDateTimeStart) + " - ";
                }

                result += String.Format("{0:dd.MM.yyyy HH:mm}", this.EventDateTime);

                return result;
            }
        }
    }
}
