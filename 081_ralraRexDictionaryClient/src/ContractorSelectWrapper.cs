/*
 * Wraps the contractor dictionary plugin for choosing a contractor, and can insist that the chosen
 * contractor has an electronic invoice loader type. The selected id is kept in the base class's
 * selected master id, and the Contractor property loads the record from that id. Filters go to the
 * first contractor filter component among the plugin's components. When chkExistImportProvider is
 * true, Show keeps asking the user to fill in the loader type and reopens the edit form until the
 * type is set or the user gives up.
 */
namespace ralraRex.Dictionary.Client
{
    using ralraRex.Common;
    using ralraRex.Common.EnumConverters;
    using ralraRex.Dictionary.BusinessObjects;
    using ralraRex.Dictionary.Client.Contractor;
    using ralraRex.Dictionary.Client.Tools;
    using ralraRex.Dictionary.Server;
    using ralraRex.Interfaces;
    using ralraRex.MetaData.Client;
    using ralraRex.MetaData.Core;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using EEditMode = ralraRex.Interfaces.EEditMode;
    using Logger = ralraRex.MetaData.Core.Logger;

    /// <summary>
    /// Обертка для справочника поставщиков
    /// </summary>
    public class ContractorSelectWrapper : BaseWrapper
    {
        private const string pluginCode = "CONTRACTOR";

        /// <summary>
        /// проверка на наличие связанных загрузчиков данных
        /// </summary>
        public bool chkExistImportProvider;

        /// <summary>
        /// ID поставщика
        /// </summary>
        public long IdContractor
        {
            get
            {
                return SelectedMasterId;
            }
            set
            {
                SelectedMasterId = value;
            }
        }

        /// <summary>
        /// Поставщик
        /// </summary>
        public CONTRACTOR Contractor
        {
            get
            {
                var bl = (CONTRACTOR_BL)BLProvider.Instance.GetBL(typeof(CONTRACTOR_BL));
                // A new load runs on every read, so the loop in Show sees changes saved in the
                // edit form.
                return (CONTRACTOR)bl.Load(IdContractor);
            }
        }

        /// <summary>
        /// Группа поставщиков (устанавливает фильтр по указанной группе)
        /// </summary>
        public EContractorGroup ContractorGroup
        {
            set
            {
                // The enum value is turned into its description text, and that text becomes the
                // filter string.
                FilterComponent.Filter = EnumDescription.EnumToString(typeof(EContractorGroup), value);
            }
        }

        /// <summary>
        /// код плагина-справочника в таблице UPL_META_PLUGIN
        /// <remarks>для активации функций вызова плагина-справочника</remarks>
        /// </summary>
        protected override string PluginCode
        {
            get
            {
                return pluginCode;
            }
        }

        /// <summary>
        /// Установка фильтра
        /// </summary>
        /// <param name="filter"></param>
        public void SetFilter(string filter)
        {
            var filterComponent = FilterComponent;
            // When the plugin has no filter component, the filter is dropped without an error.
            if (filterComponent != null)
            {
                filterComponent.Filter = filter;
            }
        }

        /// <summary>
        /// Фильтровый компонент
        /// </summary>
        private ContactorFilterComponent FilterComponent
        {
            get
            {
                ContactorFilterComponent filterComponent = null;
                // Returns the first matching component, or null when the plugin has none.
                foreach (IPluginComponent item in PluginControl.ComponentList)
                {
                    if (item is ContactorFilterComponent)
                    {
                        filterComponent = ((ContactorFilterComponent)item);
                        break;
                    }
                }
                return filterComponent;
            }
        }

        /// <summary>
        /// Вывод справочника на экран для осуществления выбора
        /// </summary>
        /// <returns>результат выбора пользователя: OK или Cancel</returns>
        public override EChooseResult Show()
        {
            // Without the loader check, the base class's ordinary choose dialog is used.
            if (!chkExistImportProvider)
            {
                return base.Show();
            }

            ((Form)pluginControl).StartPosition = FormStartPosition.CenterParent;
            pluginControl.Show(ESelectMode.tsmChoose);
            // Repeats while the chosen contractor still has no loader type. The record is reloaded
            // on each pass.
            while (string.IsNullOrEmpty(Contractor.IMPORT_PROVIDER))
            {
                // Leaves the loop when the user cancelled the choice.
                if (!pluginControl.SelectResult)
                {
                    break;
                }
                var res = Logger.Ask("Укажите тип загрузчика электронных накладных для данного контрагента.");
                // Cancel or No stops the asking; any other answer opens the edit form.
                if ((res == DialogResult.Cancel) || (res == DialogResult.No))
                {
                    break;
                }

                var newItemOrEdit = new ContractorForm();
                // Opens the contractor form in edit mode over the grid's current row, with focus
                // on the invoice reader field, so the user can enter the loader type.
                newItemOrEdit.InitForm(new IDocumentsFormToMetaPluginAdapter(pluginControl.Grid(0)), EEditMode.emEdit);
                newItemOrEdit.FocusOnDigitalInvoiceReaderName();
                newItemOrEdit.ShowDialog();
            }

            // The result depends only on the user's choice. OK can therefore come back for a
            // contractor that still lacks a loader type if the user declined to set it.
            return pluginControl.SelectResult ? EChooseResult.OK : EChooseResult.Cancel;
        }

        /// <summary>
        /// Получение текущего списка
        /// </summary>
        public List<DataRowItem> GetList()
        {
            var ctrGrid = (GridController)pluginControl.Grid(0);

            var result = new List<DataRowItem>();
            // Runs the grid's common query with its current list filters. Each returned row is
            // then wrapped together with the grid.
            var dtDocs = ctrGrid.LoadTable(ctrGrid.MetaGrid.QueryCommon, ctrGrid.GetFiltersForList());

            foreach (System.Data.DataRow row in dtDocs.Rows)
            {
                result.Add(new DataRowItem(ctrGrid, row));
            }

            return result;
        }
    }
}
