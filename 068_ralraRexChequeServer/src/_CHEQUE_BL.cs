/*
 * Loads one cheque from the multi-result USP_CHEQUE_LOAD procedure, together with its
 * register-to-store links, items and payment, and looks up a cash register's number. Both methods
 * send SQL text through one DataService_BL instance. Each result table is turned into objects by
 * its own SqlLoader. Load reads the tables by position: cheque first, then stores, then items,
 * then payment. It skips any later table that is absent and returns null when there is no cheque
 * row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ralraRex.Cheque.BusinessObjects;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Cheque.Server
{
    public class _CHEQUE_BL
    {
        private DataService_BL bl;
        private SqlLoader<_CHEQUE> loader;
        private SqlLoader<CASH_REGISTER_2_STORE> loaderStore;
        private SqlLoader<_CHEQUE_ITEM> itemLoader;
        private SqlLoader<CHEQUE_PAYMENT> paymentLoader;

        public _CHEQUE_BL()
            : base()
        {
            bl = new DataService_BL();
            loader = new SqlLoader<_CHEQUE>();
            loaderStore = new SqlLoader<CASH_REGISTER_2_STORE>();
            itemLoader = new SqlLoader<_CHEQUE_ITEM>();
            paymentLoader = new SqlLoader<CHEQUE_PAYMENT>();
        }

        /// <summary>
        /// Загрузка 
        /// </summary>
        /// <param name="id_cheque_global"></param>
        /// <returns></returns>
        public _CHEQUE Load(Guid id_cheque_global)
        {
            _CHEQUE result = null;
            DataSet ds = bl.Execute(string.Format("EXEC USP_CHEQUE_LOAD '{0}'", id_cheque_global));
            if (ds.Tables.Count > 0)
            {
                List<_CHEQUE> cheques = loader.GetList(ds.Tables[0]);
                if (cheques.Count > 0)
                {
                    // Only the first cheque row is used, and any further rows are ignored.
                    result = cheques[0];

                    // Each later table is optional, so a result with fewer tables leaves the
                    // matching collection on the cheque unchanged.
                    if (ds.Tables.Count > 1)
                    {
                        List<CASH_REGISTER_2_STORE> stores = loaderStore.GetList(ds.Tables[1]);
                        result.STORES_KKM.AddRange(stores);
                    }

                    if (ds.Tables.Count > 2)
                    {
                        List<_CHEQUE_ITEM> items = itemLoader.GetList(ds.Tables[2]);
                        result.ITEMS.AddRange(items);
                    }

                    if (ds.Tables.Count > 3)
                    {
                        List<CHEQUE_PAYMENT> listPayment = paymentLoader.GetList(ds.Tables[3]);
                        // Only the first payment row is kept. An empty payment table leaves no payment.
                        if (listPayment.Count > 0)
                            result.CHEQUE_PAYMENT = listPayment[0];
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Номер кассы, с которой закрыли чек
        /// </summary>
        /// <param name="id_cash_register"></param>
        /// <returns></returns>
        public string LoadNumberCashRegister(Int64 id_cash_register)
        {
            // The numeric id is formatted into the WHERE clause as a quoted value.
            DataSet ds = bl.Execute(string.Format("SELECT NUMBER_CASH_REGISTER FROM CASH_REGISTER WHERE ID_CASH_REGISTER='{0}'", id_cash_register));
            // Reads the first row of the first table. If no register matches, Rows[0] throws
            // instead of returning null or an empty string.
            return ds.Tables[0].Rows[0].GetLong("NUMBER_CASH_REGISTER").ToString();
        }
    }
}
