/*
 * Store picker control: stores are read from "MV_STORE" through a SQL loader, and the chosen one
 * is kept as a row item together with its contractor id. Confirming the selection dialog and
 * setting StoreId both go through LoadStore, which resets the state, fills it from the loaded
 * record and calls ValueChanged. In design mode no loader is created and LoadStore does nothing.
 */
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

namespace ralraRex.Dictionary.Client.Store
{
    public class StoreSelectControl : ralraRex.CommonEx.Controls.DictionarySelectControl
    {
        MetaData.Server.DataService_BL dataService;
        private MetaData.Server.SqlLoader<STORE> loader;
        private bool isFilter;
        private string filter;
        public StoreSelectControl()
        {
            if (Utils.IsDesignMode(this)) return;

            dataService = new MetaData.Server.DataService_BL();
            loader = new SqlLoader<STORE>("MV_STORE", dataService);
        }

        public override object Value
        {
            get { return _selectedItem; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsFilter
        {
            get { return isFilter; }
            set { isFilter = value; }
        }


        protected override void SelectEntity()
        {
            using (var wrapper = new StoreSelectWrapper())
            {
                wrapper.FilterText = this.Text;

                // The dialog is narrowed to a contractor only when IsFilter is true and a
                // contractor is known; for example, idContractor 5 with IsFilter false passes 0.
                if (idContractor != 0 && this.IsFilter)
                {
                    wrapper.IdContractor = idContractor;
                }
                else {
                    wrapper.IdContractor = 0;
                };

                // The selected store is loaded only when the user confirms a choice.
                if (wrapper.Show() == EChooseResult.OK)
                {
                    LoadStore(wrapper.Store.ID_STORE);
                }
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public long StoreId
        {
            get
            {
                if (_selectedItem != null)
                    return _selectedItem.Id;
                // 0 stands for no selection.
                return 0;
            }
            set
            {
                LoadStore(value);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Filter
        {
            get{ return filter;}
            set { filter = value; }
        }

        public override void ClearData()
        {
            // The contractor is cleared as well, so a later filtered dialog is not narrowed by the
            // previous store's contractor.
            idContractor = 0;
            _selectedItem = null;
            base.ClearData();
        }

        long idContractor;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public long IdContractor
        {
            get { return idContractor; }
            set { idContractor = value; }
        }

        
        public void LoadStore(long storeId)
        {
            if (!Utils.IsDesignMode(this))
            {
                var store = loader.LoadById(storeId);

                // State is reset before the null check, so an unknown id leaves the control empty
                // instead of keeping the previous store, and ValueChanged still fires.
                idContractor = 0;
                _selectedItem = null;
                if (store != null)
                {
                    // The contractor is taken from the loaded store, so the next filtered dialog
                    // lists stores of that contractor.
                    idContractor = store.ID_CONTRACTOR;
                    _selectedItem = new DataRowItem(store.ID_STORE, Guid.Empty, store.MNEMOCODE, store.NAME);
                }
                ValueChanged();
            }
           
       }
        
    }
}
