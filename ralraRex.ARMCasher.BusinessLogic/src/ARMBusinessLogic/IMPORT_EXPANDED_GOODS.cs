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

        public string NAME { get; set; }

        public string INDICATION { get; set; }

        public string CONTRA_INDICATION { get; set; }

        public string DOSE { get; set; }

        public string SIDE_EFFECT { get; set; }
    }
}
