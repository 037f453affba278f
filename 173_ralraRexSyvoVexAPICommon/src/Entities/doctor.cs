/*
 * A doctor entry kept apart from Identity; Addition copies PersonalCode into DoctorCode and Name
 * into FioDoctorName.
 */
using Newtonsoft.Json;

namespace ralraRex.SyvoVexAPI.Common.Entities
{
    public class Doctor
    {
        [JsonProperty("guid")]
        public string Guid { get; set; }

        [JsonProperty("snils")]
        public string Snils { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("personalCode")]
        public string PersonalCode { get; set; }

        /// <summary>
        /// Nullable, and an entry with a null Id never matches a recipe's DoctorId.
        /// </summary>
        [JsonProperty("id")]
        public long? Id { get; set; }
    }
}
