using System;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Забракованная серия товара (строка GOODS_DEFECT локальной БД кассы) для карточки
    /// забракованного препарата.
    /// </summary>
    public class GOODS_DEFECT_INFO
    {
        public long ID_GOODS { get; set; }

        /// <summary>Наименование препарата в письме.</summary>
        public string DRUG_TXT { get; set; }

        /// <summary>Производитель.</summary>
        public string MNF_NM { get; set; }

        /// <summary>Серия в письме.</summary>
        public string SERIES_NR { get; set; }

        public string SERIES_NUMBER { get; set; }

        /// <summary>Дата письма об исключении серии.</summary>
        public DateTime LETTER_DATE { get; set; }

        /// <summary>Номер документа (письма).</summary>
        public string LETTER_NR { get; set; }

        /// <summary>Лаборатория.</summary>
        public string LAB_NM { get; set; }

        /// <summary>Примечание.</summary>
        public string SPEC_NM { get; set; }
    }
}
