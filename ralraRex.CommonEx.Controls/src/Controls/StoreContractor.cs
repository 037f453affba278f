using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.CommonEx.Controls
{
    /// <summary>
    /// Выбор склада документа и его контрагента (владельца склада). Склад выбирается из
    /// справочника складов (плагин STORE) с отбором, который задают свойства: контрагент,
    /// исключаемый контрагент, вид документа, режим проверки типа склада, только свои склады,
    /// юридическое лицо. Выбранный склад - Store, его контрагент - Contractor, тип - StoreType.
    /// </summary>
    public class StoreContractor : UserControl
    {
        public const string PluginMnemocode = "STORE";

        /// <summary>Перед открытием справочника складов: можно задать его параметры.</summary>
        public delegate void BeforePluginShowDelegate(PluginFormView pluginForm);

        /// <summary>Режимы проверки типа склада (под этим именем их задают формы).</summary>
        public static class EStoreTypeCheckMode
        {
            public const int ShowAll = StoreTypeCheck.ShowAll;
            public const int OnlyMain = StoreTypeCheck.Pharmacy;
        }

        /// <summary>Режимы проверки типа склада (под этим именем их задают формы).</summary>
        public static class StoreTypeChecker
        {
            public const int ShowAll = StoreTypeCheck.ShowAll;
            public const int OnlyMain = StoreTypeCheck.Pharmacy;
        }

        private readonly TextBox textStore;
        private readonly TextBox textContractor;
        private readonly DictionarySelectControl.ButtonEx buttonSelect;
        private readonly DictionarySelectControl.ButtonEx buttonClear;
        private DataRowItem store;
        private DataRowItem contractor;
        private StoreType storeType;
        private long? legalPersonFilter;

        public StoreContractor()
        {
            textStore = new TextBox { ReadOnly = true, Dock = DockStyle.Fill };
            textContractor = new TextBox { ReadOnly = true, Dock = DockStyle.Right, Width = 160, TabStop = false };
            buttonSelect = new DictionarySelectControl.ButtonEx { Dock = DockStyle.Right, Width = 22, ButtonType = DictionarySelectControl.ButtonType.Select };
            buttonClear = new DictionarySelectControl.ButtonEx { Dock = DockStyle.Right, Width = 22, ButtonType = DictionarySelectControl.ButtonType.Clear };
            Controls.Add(textStore);
            Controls.Add(buttonClear);
            Controls.Add(buttonSelect);
            Controls.Add(textContractor);
            Height = textStore.PreferredHeight;
            ClosePlugin = true;

            buttonSelect.Click += delegate { ButtonSelectClick(); };
            buttonClear.Click += delegate { ButtonClearClick(); };
            textStore.KeyDown += delegate(object sender, KeyEventArgs e)
            {
                OnKeyDown(e);
                if (e.Handled)
                    return;
                if (e.KeyCode == Keys.F4 || e.KeyCode == Keys.Enter)
                {
                    e.Handled = e.SuppressKeyPress = true;
                    ButtonSelectClick();
                }
                else if (e.KeyCode == Keys.Delete)
                {
                    e.Handled = e.SuppressKeyPress = true;
                    ButtonClearClick();
                }
            };
            textStore.DoubleClick += delegate { ButtonSelectClick(); };
        }

        public event BeforePluginShowDelegate BeforePluginShow;

        /// <summary>Склад вот-вот сменится (Value - новый склад, Id 0 - очистка); Cancel оставляет прежний.</summary>
        public event ValueChangingEventHandler ValueChanging;

        public event EventHandler ValueChanged;

        #region Отбор складов

        /// <summary>Только склады этого контрагента.</summary>
        public long? ContractorId { get; set; }

        /// <summary>Кроме складов этого контрагента.</summary>
        public long? NotContractorId { get; set; }

        /// <summary>Вид документа: склады, допустимые для него.</summary>
        public int? DocumentTypeId { get; set; }

        /// <summary>Режим проверки типа склада (StoreTypeCheck).</summary>
        public int StoreTypeCheckMode { get; set; }

        /// <summary>Только склады своих аптек.</summary>
        public bool UsingOnlyMyStores { get; set; }

        /// <summary>Закрывать справочник после выбора (иначе его можно закрепить).</summary>
        [DefaultValue(true)]
        public bool ClosePlugin { get; set; }

        /// <summary>Связь контрагентов, по которой отбираются склады.</summary>
        public string RelationName { get; set; }

        public string RelationName2CO { get; set; }

        /// <summary>
        /// Только склады этого юридического лица (контрагента); null - без отбора.
        /// </summary>
        public void SetLegalPersonFilter(long? legalPerson)
        {
            legalPersonFilter = legalPerson;
        }

        #endregion

        #region Значение

        [Browsable(false)]
        public DataRowItem Store
        {
            get { return store; }
        }

        [Browsable(false)]
        public DataRowItem Contractor
        {
            get { return contractor ?? new DataRowItem(); }
        }

        [Browsable(false)]
        public StoreType StoreType
        {
            get { return storeType; }
        }

        /// <summary>
        /// Юридическое лицо склада - его контрагент; null - склад не выбран.
        /// </summary>
        [Browsable(false)]
        public long? LegalPerson
        {
            get { return contractor == null || contractor.Id == 0 ? (long?)null : contractor.Id; }
        }

        public bool ReadOnly
        {
            get { return !buttonSelect.Enabled; }
            set
            {
                buttonSelect.Enabled = !value;
                buttonClear.Enabled = !value;
            }
        }

        /// <summary>
        /// Делает поле склада доступным или недоступным (кнопки выбора - по ReadOnly).
        /// </summary>
        public void SetTextStoreEnable(bool enable)
        {
            textStore.Enabled = enable;
        }

        /// <summary>
        /// Выбирает склад по ключу (0 - очищает).
        /// </summary>
        public void LoadByStoreId(long idStore)
        {
            if (idStore == 0)
            {
                SetStore(null, null, null);
                return;
            }
            using (SqlConnection connection = new SqlConnection(new DataService_BL().ConnectionString))
            using (SqlCommand command = new SqlCommand(@"
SELECT S.ID_STORE, S.ID_STORE_GLOBAL, S.MNEMOCODE, S.NAME,
       C.ID_CONTRACTOR, C.ID_CONTRACTOR_GLOBAL, C.NAME,
       ST.ID_STORE_TYPE_GLOBAL, ST.MNEMOCODE, ST.NAME
FROM dbo.STORE AS S
    LEFT JOIN dbo.CONTRACTOR AS C ON C.ID_CONTRACTOR = S.ID_CONTRACTOR
    LEFT JOIN dbo.STORE_TYPE AS ST ON ST.ID_STORE_TYPE_GLOBAL = S.ID_STORE_TYPE_GLOBAL
WHERE S.ID_STORE = @ID_STORE", connection))
            {
                command.Parameters.Add("@ID_STORE", SqlDbType.BigInt).Value = idStore;
                connection.Open();
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    if (!reader.Read())
                    {
                        SetStore(null, null, null);
                        return;
                    }
                    DataRowItem newStore = new DataRowItem(reader.GetInt64(0), reader.GetGuid(1), String(reader, 2), String(reader, 3));
                    DataRowItem newContractor = reader.IsDBNull(4) ? null
                        : new DataRowItem(reader.GetInt64(4), reader.GetGuid(5), null, String(reader, 6));
                    StoreType newType = reader.IsDBNull(7) ? null : new StoreType(reader.GetGuid(7), String(reader, 8), String(reader, 9));
                    SetStore(newStore, newContractor, newType);
                }
            }
        }

        private static string String(SqlDataReader reader, int i)
        {
            return reader.IsDBNull(i) ? null : reader.GetString(i);
        }

        /// <summary>
        /// Выбирает склад по умолчанию (отмеченный IS_DEFAULT) среди допустимых.
        /// </summary>
        public void DefaultStore()
        {
            using (SqlConnection connection = new SqlConnection(new DataService_BL().ConnectionString))
            using (SqlCommand command = new SqlCommand(@"
SELECT TOP 1 S.ID_STORE FROM dbo.STORE AS S
WHERE S.IS_DEFAULT = 1 AND (@ID_CONTRACTOR IS NULL OR S.ID_CONTRACTOR = @ID_CONTRACTOR)
    AND (@NOT_ID_CONTRACTOR IS NULL OR S.ID_CONTRACTOR <> @NOT_ID_CONTRACTOR)
ORDER BY S.ID_STORE", connection))
            {
                command.Parameters.Add("@ID_CONTRACTOR", SqlDbType.BigInt).Value = (object)ContractorId ?? DBNull.Value;
                command.Parameters.Add("@NOT_ID_CONTRACTOR", SqlDbType.BigInt).Value = (object)NotContractorId ?? DBNull.Value;
                connection.Open();
                object id = command.ExecuteScalar();
                if (id != null && id != DBNull.Value)
                    LoadByStoreId(Convert.ToInt64(id));
            }
        }

        private void SetStore(DataRowItem newStore, DataRowItem newContractor, StoreType newType)
        {
            long oldId = store == null ? 0 : store.Id;
            long newId = newStore == null ? 0 : newStore.Id;
            if (oldId != newId)
            {
                ValueChangingCancelEventArgs args = new ValueChangingCancelEventArgs(newStore ?? new DataRowItem());
                if (ValueChanging != null)
                    ValueChanging(this, args);
                if (args.Cancel)
                    return;
            }
            store = newStore;
            contractor = newContractor;
            storeType = newType;
            textStore.Text = store == null ? string.Empty : store.Text;
            textContractor.Text = contractor == null ? string.Empty : contractor.Text;
            if (oldId != newId && ValueChanged != null)
                ValueChanged(this, EventArgs.Empty);
        }

        #endregion

        /// <summary>
        /// Параметры отбора справочника складов.
        /// </summary>
        public void ApplyFilter(IGridController grid)
        {
            grid.SetParameterValue("@ID_CONTRACTOR", ContractorId.HasValue ? (object)ContractorId.Value : DBNull.Value);
            grid.SetParameterValue("@NOT_ID_CONTRACTOR", NotContractorId.HasValue ? (object)NotContractorId.Value : DBNull.Value);
            grid.SetParameterValue("@ID_DOCUMENT_TYPE", DocumentTypeId.HasValue ? (object)DocumentTypeId.Value : DBNull.Value);
            grid.SetParameterValue("@STORE_TYPE_CHECK_MODE", StoreTypeCheckMode);
            grid.SetParameterValue("@ONLY_MY_STORES", UsingOnlyMyStores);
            grid.SetParameterValue("@ID_LEGAL_PERSON", legalPersonFilter.HasValue ? (object)legalPersonFilter.Value : DBNull.Value);
            grid.SetParameterValue("@RELATION_NAME", (object)RelationName ?? DBNull.Value);
            grid.SetParameterValue("@RELATION_NAME_2_CO", (object)RelationName2CO ?? DBNull.Value);
        }

        /// <summary>
        /// Открывает справочник складов; выбранный склад становится значением.
        /// </summary>
        public void ButtonSelectClick()
        {
            if (ReadOnly || !Enabled)
                return;
            using (PluginFormView form = AppManager.GetPluginView(PluginMnemocode))
            {
                ApplyFilter(form.Grid(0));
                IStoreContractorFilter filter = form.FindControl(typeof(IStoreContractorFilter)) as IStoreContractorFilter;
                if (filter != null && UsingOnlyMyStores)
                    filter.IsSelf = true;
                form.Pinnable = !ClosePlugin;
                if (BeforePluginShow != null)
                    BeforePluginShow(form);
                if (store != null)
                    form.Grid(0).SelectRowById(store.Id);
                form.Show(ESelectMode.Single);
                if (form.SelectResult)
                    LoadByStoreId(form.Grid(0).RowId(form.Grid(0).SelectedRow()));
            }
        }

        public void ButtonClearClick()
        {
            if (!ReadOnly)
                SetStore(null, null, null);
        }
    }
}
