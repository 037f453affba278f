/*
 * Serializable SGTIN record. It carries its error both as an int error_code and as
 * error_code_string, plus a description.
 */
using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Запись реестра SGTIN
    /// </summary>
    [Serializable]
    public class mark_sgtin
    {
        public string sgtin { get; set; }

        public string gtin { get; set; }

        public string batch { get; set; }

        public string expiration_date { get; set; }

        public string status { get; set; }

        public string sscc { get; set; }

        public string sys_id { get; set; }

        public int error_code { get; set; }

        public string error_code_string { get; set; }

        public string error_desc { get; set; }
    }
}
