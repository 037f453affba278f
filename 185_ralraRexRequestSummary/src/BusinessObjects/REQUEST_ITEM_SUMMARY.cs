using System;
using System.Collections.Generic;
using ralraRex.Request.BusinessObjects;
using ralraRex.CommonEx.Base.ObjectController;

namespace ralraRex.Request.Summary.BusinessObjects
{
    /// <summary>
    /// объект сводной заявки - этот объект содержит элемент сводной заявки (REQUEST_ITEM из модуля ralraRex.Request) и дополнение - список REQUEST_ITEM - заявки предопределенных потребностей, слитых в сводную заявку
    /// </summary>
    public class REQUEST_ITEM_SUMMARY : REQUEST_ITEM
    {
        /// <summary>
        /// объекты исходных потребностей, вошедших в сводную заявку
        /// </summary>
        public List<REQUEST_ITEM> Items { get { return items; } }
        /// <summary>
        /// Created once and never replaced, so Items is never null and callers add source lines to
        /// this same list.
        /// </summary>
        private List<REQUEST_ITEM> items = new List<REQUEST_ITEM>();

        /// <summary>
        /// сумма количеств по всем исходным потребностям
        /// </summary>
        public decimal SUM_QTY
        {
            get
            {
                decimal result = 0;
                foreach (REQUEST_ITEM item in items)
                {
                    // Unselected source lines are skipped. Example: selected 5, unselected 3,
                    // selected 2 gives 7; an empty list gives 0.
                    if (!item.Selected) continue;
                    result += item.QTY_SUMMARY;
                }
                return result;
            }
        }

        /// <summary>
        /// создает новый элемент
        /// </summary>
        public REQUEST_ITEM_SUMMARY()
        {
        }

        /// <summary>
        /// создает элемент определенный в качестве базового объекта для создания сводной заявки
        /// </summary>
        /// <param name="item"></param>
        public REQUEST_ITEM_SUMMARY(REQUEST_ITEM item)
        {
            // Copies the base line's fields onto this object; Items stays empty.
            item.CopyTo(this);
        }
    }
}
