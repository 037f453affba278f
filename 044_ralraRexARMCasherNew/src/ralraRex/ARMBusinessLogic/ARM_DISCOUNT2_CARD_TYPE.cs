using ralraRex.Discount2.BusinessObjects;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Тип дисконтной карты в БД кассы с особым параметром скидки, который кассир вводит при
    /// добавлении карты в чек.
    /// </summary>
    public class ARM_DISCOUNT2_CARD_TYPE : DISCOUNT2_CARD_TYPE
    {
        /// <summary>Что запрашивается у кассира (DISCOUNT2_CARD_TYPE.SPECIAL_DISCOUNT_PARAM; пусто — ничего).</summary>
        public string SPECIAL_DISCOUNT_PARAM { get; set; }

        /// <summary>Особый параметр скидки типа карты (null — не запрашивается).</summary>
        public SpecialDiscountParam SpecialDiscountParam
        {
            get
            {
                return string.IsNullOrWhiteSpace(SPECIAL_DISCOUNT_PARAM)
                    ? null
                    : new SpecialDiscountParam { NAME = SPECIAL_DISCOUNT_PARAM, Value = new SpecialDiscountParamInt() };
            }
        }
    }
}
