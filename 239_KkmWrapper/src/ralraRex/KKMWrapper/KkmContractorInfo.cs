/*
 * Plain set of seller requisites held as strings and stored without format checks, so an INN or
 * phone passes in any form, including null.
 */
namespace ralraRex.KKMWrapper
{
    /// <summary>
    /// Реквизиты организации-продавца для тегов агента и поставщика.
    /// </summary>
    public class KkmContractorInfo
    {
        public string Inn { get; set; }

        public string Ogrn { get; set; }

        public string KizCode { get; set; }

        public string Phone { get; set; }

        public string Bank { get; set; }

        public string BankAddress { get; set; }

        public string BankInn { get; set; }

        public string BankPhone { get; set; }
    }
}
