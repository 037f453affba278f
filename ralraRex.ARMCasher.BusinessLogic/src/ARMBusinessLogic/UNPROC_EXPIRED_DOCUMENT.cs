using System;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Документ аптеки, не обработанный в срок (по данным консолидированного аудита).
    /// </summary>
    public class UNPROC_EXPIRED_DOCUMENT
    {
        public Guid ID_DOCUMENT_GLOBAL { get; set; }

        /// <summary>Вид документа.</summary>
        public string DOC_TYPE { get; set; }

        public string MNEMOCODE { get; set; }

        public DateTime DOC_DATE { get; set; }

        public string STORE_NAME { get; set; }
    }
}
