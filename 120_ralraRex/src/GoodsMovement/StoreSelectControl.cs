/*
 * A dictionary selection control for stores. When the selected value is about to change, it loads
 * the chosen store's ids and type from the PL_STORE stored procedure and exposes them through
 * SelectedStore. OnCancelValueChanging sets the new store before asking the base class whether to
 * cancel, and restores the previous store if the change is cancelled.
 */
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.CommonEx.Controls;
using System.Data.SqlClient;
using System;
namespace ralraRex.GoodsMovement
{
    public class StoreSelectControl : MetaPluginDictionarySelectControl
    {
        /// <summary>
        /// Row shape filled by the data loader; each property maps to the result column named in
        /// its DataProperty attribute.
        /// </summary>
        public class Store
        {
            private long _idStore;
            [ralraRex.MetaData.Server.DataProperty("ID_STORE")]
            public long IdStore
            {
                get { return _idStore; }
                set { _idStore = value; }
            }
            private long _idContractor;
            [ralraRex.MetaData.Server.DataProperty("ID_CONTRACTOR")]
            public long IdContractor
            {
                get { return _idContractor; }
                set { _idContractor = value; }
			}
            private Guid _idStoreType;
            [ralraRex.MetaData.Server.DataProperty("ID_STORE_TYPE_GLOBAL")]
            public Guid IdStoreType
            {
                get { return _idStoreType; }
                set { _idStoreType = value; }
            }
        }

        /// <summary>
        /// Fixed to "STORE"; the setter discards any assigned value.
        /// </summary>
        public override string PluginMnemocode
        {
            get
            {
                return "STORE";
            }
            set
            {
            }
        }

        private Store _store;
        public Store SelectedStore { get { return _store; } }

        private System.ComponentModel.IContainer components;

        public StoreSelectControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The new store is loaded before the base call, so _store already holds it during that
        /// call. A true result means the change is cancelled, and then the earlier store is put
        /// back.
        /// </summary>
        protected override bool OnCancelValueChanging(DataRowItem value)
        {
            Store prevStore = _store;

            _store = Load(value);

            bool result = base.OnCancelValueChanging(value);

            if (result)
            {
                _store = prevStore;
            }

            return result;
        }

		private Store Load(DataRowItem value)
		{
			// A null value or an id of zero or less yields null without a database call.
			if (((object)value == null) || (value.Id <= 0)) return null;

            var reader = CustomDataService.ExecStoredProc("PL_STORE",
                new SqlParameter[] {
                    CustomDataService.CreateSqlParameter("ID_STORE", System.Data.SqlDbType.BigInt, value.Id),
                    CustomDataService.CreateSqlParameter("ID_CONTRACTOR", System.Data.SqlDbType.BigInt, DBNull.Value),
                    CustomDataService.CreateSqlParameter("ADV_FILTER", System.Data.SqlDbType.NVarChar, DBNull.Value) });

            GenericCollectionDataLoader<Store> result = reader.AsCustomDataServiceReader<GenericCollectionDataLoader<Store>>();
            
            // Zero rows or more than one row both give null, so an ambiguous id leaves no store
            // selected.
            if (result.Collection.Count == 1)
				return result.Collection[0];

			return null;
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

	}
}
