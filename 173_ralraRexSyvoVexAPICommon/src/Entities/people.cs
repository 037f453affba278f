/*
 * A patient with a nested name block, which Addition turns into a last name plus initials.
 */
using Newtonsoft.Json;

namespace ralraRex.SyvoVexAPI.Common.Entities
{
    public class People
    {
        /// <summary>
        /// A plain long compared with the nullable PeopleId of a recipe.
        /// </summary>
        [JsonProperty("id")]
        public long Id { get; set; }

        [JsonProperty("snils")]
        public string Snils { get; set; }

        [JsonProperty("credential")]
        public string Credential { get; set; }

        /// <summary>
        /// Read from the JSON key "baseData"; when null, no patient name is built.
        /// </summary>
        [JsonProperty("baseData")]
        public PeopleNameInfo PeopleNameInfo { get; set; }
    }

    public class PeopleNameInfo
    {
        [JsonProperty("lastName")]
        public string LastName { get; set; }

        /// <summary>
        /// Only the first letter of firstName and of middleName is used, as initials.
        /// </summary>
        [JsonProperty("firstName")]
        public string firstName { get; set; }

        [JsonProperty("middleName")]
        public string middleName { get; set; }

        /// <summary>
        /// A non-nullable DateTime, so it stays at its default when the key is absent.
        /// </summary>
        [JsonProperty("birthDate")]
        public System.DateTime birthDate { get; set; }
    }
}
