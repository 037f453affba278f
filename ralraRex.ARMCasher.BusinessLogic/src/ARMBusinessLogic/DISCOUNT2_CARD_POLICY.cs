using System;
using System.Collections.Generic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.Discount2.BusinessObjects;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Дисконтная карта (или полис), предъявленная к чеку: карта, её тип и владелец, накопления и
    /// бонусы по карте, что печатать в чеке.
    /// </summary>
    public class DISCOUNT2_CARD_POLICY
    {
        public Guid ID_DISCOUNT2_CARD_GLOBAL { get; set; }

        public Guid ID_DISCOUNT2_CARD_TYPE_GLOBAL { get; set; }

        /// <summary>Полис (Guid.Empty — карта, не полис).</summary>
        public Guid ID_DISCOUNT2_INSURANCE_POLICY_GLOBAL { get; set; }

        /// <summary>Код карты.</summary>
        public long ID_DISCOUNT { get; set; }

        public string BARCODE { get; set; }

        /// <summary>Номер карты.</summary>
        public string NUMBER { get; set; }

        /// <summary>Название типа карты.</summary>
        public string DCT_NAME { get; set; }

        /// <summary>Владелец карты.</summary>
        public string MEMBER_FULLNAME { get; set; }

        public string MEMBER_PHONE { get; set; }

        /// <summary>Начало действия карты.</summary>
        public DateTime? DATE_START { get; set; }

        /// <summary>Окончание действия карты.</summary>
        public DateTime? DATE_END { get; set; }

        /// <summary>Процент скидки (бонусов) по карте.</summary>
        public decimal Percent { get; set; }

        /// <summary>Накопленная сумма покупок.</summary>
        public decimal ACCUMULATE_SUM { get; set; }

        /// <summary>Бонусная карта.</summary>
        public bool IS_BONUS { get; set; }

        /// <summary>Бонусов на карте.</summary>
        public decimal BONUS_SUMM { get; set; }

        /// <summary>Списано бонусов по чеку.</summary>
        public decimal BONUS_REMOVE { get; set; }

        /// <summary>Начислено бонусов по чеку.</summary>
        public decimal BONUS_ADDED { get; set; }

        /// <summary>Печатать номер карты в чеке.</summary>
        public bool IS_CARD_NUM_PRINT { get; set; }

        /// <summary>Печатать в чеке накопления по схеме.</summary>
        public bool IS_CHEQUE_SCHEMA_PRINT { get; set; }

        /// <summary>Особый параметр скидки, введённый кассиром.</summary>
        public SpecialDiscountParam SpecialDiscountParam { get; set; }

        private List<DISCOUNT2_ACCUMULATION_SCHEMA> _accumulationSchemaList = new List<DISCOUNT2_ACCUMULATION_SCHEMA>();
        private List<GOODS> _goodsBonusDontApply = new List<GOODS>();

        /// <summary>Ступени накопительной схемы типа карты.</summary>
        public List<DISCOUNT2_ACCUMULATION_SCHEMA> ACCUMULATION_SCHEMA_LIST
        {
            get { return _accumulationSchemaList; }
            set { _accumulationSchemaList = value ?? new List<DISCOUNT2_ACCUMULATION_SCHEMA>(); }
        }

        /// <summary>Товары чека, на которые бонусы не начисляются.</summary>
        public List<GOODS> GOODS_BONUS_DONT_APPLY
        {
            get { return _goodsBonusDontApply; }
            set { _goodsBonusDontApply = value ?? new List<GOODS>(); }
        }

        /// <summary>Карта действует на дату date.</summary>
        public bool IsActive(DateTime date)
        {
            return (!DATE_START.HasValue || DATE_START.Value <= date) && (!DATE_END.HasValue || date <= DATE_END.Value);
        }
    }
}
