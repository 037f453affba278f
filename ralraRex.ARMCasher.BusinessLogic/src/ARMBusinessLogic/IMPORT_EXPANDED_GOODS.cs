using System;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Расширенное описание товара (из справочника расширенного ассортимента): показания,
    /// противопоказания, дозировка, побочные действия.
    /// </summary>
    public class IMPORT_EXPANDED_GOODS
    {
        public long ID_GOODS { get; set; }

        /// <summary>Запись справочника расширенного ассортимента.</summary>
        public Guid ID_BROADENED_DIRECTORY_GLOBAL { get; set; }

        public string NAME { get; set; }

        public string PRODUCER { get; set; }

        public string INDICATION { get; set; }

        public string CONTRA_INDICATION { get; set; }

        public string DOSE { get; set; }

        public string SIDE_EFFECT { get; set; }
    }
}
