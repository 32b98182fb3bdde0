/*
 * Player record read from JSON and exposed read-only, plus two derived values. Fullname joins the
 * first and last name. Age is the number of whole years from the birth date to today's local date,
 * recomputed on every read.
 */
using Newtonsoft.Json;
using System;
using VallaRel.Utilities;

namespace VallaRel.Webservice.Model
{
    /// <summary>
    /// QTTR and DeutschlandRang are nullable because a player may have no rating or rank.
    /// </summary>
    [JsonObject]
    public class Player
    {
        [JsonProperty("id")]
        private int id;

        [JsonProperty("vorname")]
        private String vorname;

        [JsonProperty("nachname")]
        private String nachname;

        /// <summary>
        /// Not nullable, so when the key is absent the field keeps DateTime.MinValue and Age then
        /// counts from year 1.
        /// </summary>
        [JsonProperty("geburtsdatum")]
        private DateTime geburtsdatum;

        [JsonProperty("eintrittsdatum")]
        private DateTime eintrittsdatum;

        [JsonProperty("qttr")]
        private int? qttr;

        [JsonProperty("deutschlandRang")]
        private int? deutschlandRang;

        [JsonProperty("imageName")]
        private string playerImage;

        public int ID
        {
            get
            {
                return id;
            }
        }

        public String Vorname
        {
            get
            {
                return this.vorname;
            }
        }

        public String Nachname
        {
            get
            {
                return this.nachname;
            }
        }

        public DateTime GeburtsDatum
        {
            get
            {
                return this.geburtsdatum;
            }
        }

        public DateTime EintrittsDatum
        {
            get
            {
                return this.eintrittsdatum;
            }
        }

        public int? QTTR
        {
            get
            {
                return this.qttr;
            }
        }

        public int? DeutschlandRang
        {
            get
            {
                return this.deutschlandRang;
            }
        }

        public string PlayerImage
        {
            get
            {
                return this.playerImage;
            }
        }

        public string Fullname
        {
            get
            {
                // Joined with a single space. String concatenation treats a null part as empty, so
                // a missing first name leaves a leading space.
                return this.vorname + " " + this.nachname;
            }
        }

        /// <summary>
        /// Subtracts the birth year from the current year, then takes one off if the birthday has
        /// not yet come this year. Example: born in August of year Y and checked in March of Y+24,
        /// the first result is 24; today moved back 24 years is March of Y, before the birthday, so
        /// the result is 23.
        /// </summary>
        public int Age
        {
            get
            {
                var today = DateTime.Today;
                var age = today.Year - GeburtsDatum.Year;
                // Today is at midnight, so a birth date with a time of day counts only from the
                // next day. A 29 February birthday counts from 1 March in non-leap years, because
                // today is then never 29 February.
                if (GeburtsDatum > today.AddYears(-age))
                {
                    age--;
                }
                return age;
            }
        }
    }
}
