using System;
using System.Collections.Generic;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Dictionary.Client
{
    /// <summary>
    /// Сравнение номенклатуры при поиске дублей: список эталонных позиций с найденными к ним
    /// дублями (редактируемый объект формы дублей).
    /// </summary>
    public class GoodsComparer : IBusinessObject
    {
        private readonly List<EtalonGoods> _etalons = new List<EtalonGoods>();

        /// <summary>
        /// Эталонные позиции; у каждой - её дубли.
        /// </summary>
        public List<EtalonGoods> Etalons
        {
            get { return _etalons; }
        }

        #region IBusinessObject
        public long RowId
        {
            get { return 0; }
        }

        public Guid RowGuid
        {
            get { return Guid.Empty; }
        }

        public string RowText
        {
            get { return "Определение дублей номенклатуры"; }
        }
        #endregion
    }
}
