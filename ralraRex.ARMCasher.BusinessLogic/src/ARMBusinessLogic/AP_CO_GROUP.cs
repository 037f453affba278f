using System;
using System.Collections.Generic;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Группа товаров-ускорителей (лотерейная карта акции): название группы, рейтинг и партии группы
    /// на остатках.
    /// </summary>
    public class AP_CO_GROUP
    {
        public long ID_AP_CO_GROUP { get; set; }

        /// <summary>Название группы.</summary>
        public string APCODE_NAME { get; set; }

        /// <summary>Рейтинг (баллы) группы.</summary>
        public decimal RATING { get; set; }

        private List<STOCK_DETAIL> _stockDetailList = new List<STOCK_DETAIL>();

        /// <summary>Партии товаров группы на остатках.</summary>
        public List<STOCK_DETAIL> StockDetailList
        {
            get { return _stockDetailList; }
            set { _stockDetailList = value ?? new List<STOCK_DETAIL>(); }
        }
    }
}
