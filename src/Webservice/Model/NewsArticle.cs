/*
 * News post read from JSON and exposed read-only. It holds an id, a publication time, a title, the
 * content, a preview image reference and a nested author. An excerpt is derived from the content
 * on each read through the GetExcerpt string extension.
 */
using Newtonsoft.Json;
using System;
using VallaRel.Utilities;

namespace VallaRel.Webservice.Model
{
    [JsonObject]
    public class NewsArticle
    {
        [JsonProperty("id")]
        private int id;

        [JsonProperty("publishedAt")]
        private DateTime publishedAt;

        [JsonProperty("title")]
        private String title;

        [JsonProperty("content")]
        private String content;

        /// <summary>
        /// Stored as the raw string from the service; no path or URL is built from it here.
        /// </summary>
        [JsonProperty("previewImage")]
        private String previewImage;

        /// <summary>
        /// The author arrives as a nested User object inside the same JSON payload.
        /// </summary>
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

        public String PreviewImage
        {
            get
            {
                return this.previewImage;
            }
        }

        public User Author
        {
            get
            {
                return this.author;
            }
        }

        public string Excerpt
        {
            get
            {
                return this.content.GetExcerpt();
            }
        }

    }
}
