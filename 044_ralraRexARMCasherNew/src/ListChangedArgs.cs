using System;
using System.Collections.Generic;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// Параметры события "Изменение списка"
    /// </summary>
    public class ListChangedArgs : EventArgs
    {
        private readonly IEnumerable<STOCK_DETAIL> _list;

        /// <summary>
        /// Параметры события "Изменение списка"
        /// </summary>
        /// <param name="list">Список записей</param>
        public ListChangedArgs(IEnumerable<STOCK_DETAIL> list)
        {
            // The sequence is stored as given. Enumerating List later sees its contents at that
            // time.
            _list = list;
        }

        /// <summary>
        /// Список 
        /// </summary>
        public IEnumerable<STOCK_DETAIL> List
        {
            get { return _list; }
        }
    }
}
