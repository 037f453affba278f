/*
 * Presents a revaluation act to supplier data checks, reading the date, store type and store ids
 * directly from the wrapped act.
 */
using System;
using ralraRex.ActRevaluation2.BusinessObjects;
using ralraRex.SupplierDataCheck.SupplierDataCheck;

namespace ralraRex.ActRevaluation2.Client
{
    /// <summary>
    /// Акт переоценки как документ для проверок данных поставщика: склад акта - и склад-получатель,
    /// и склад-отправитель.
    /// </summary>
    public class RevaluationSupplierDataCheckEnvironment : ISupplierDataCheckEnvironment
    {
        private readonly ACT_REVALUATION2 _act;

        public RevaluationSupplierDataCheckEnvironment(ACT_REVALUATION2 act)
        {
            _act = act;
        }

        public SupplierDataCheckSource Source => SupplierDataCheckSource.Revaluation;
        public DateTime DocumentDate => _act.DATE;
        /// <summary>
        /// The store type is taken from the act's STORE_TO_TYPE.
        /// </summary>
        public string StoreType => _act.STORE_TO_TYPE;
        public long IdStore => _act.ID_STORE;
        /// <summary>
        /// IdStore, IdStoreIn and IdStoreOut all return ID_STORE, so checks that compare the
        /// incoming and outgoing stores always find them equal.
        /// </summary>
        public long IdStoreIn => _act.ID_STORE;
        public long IdStoreOut => _act.ID_STORE;
    }
}
