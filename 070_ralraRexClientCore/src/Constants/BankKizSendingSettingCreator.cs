/*
 * Opens a selection plugin in multi-select mode and turns each chosen grid row into a cached
 * setting of type T, adding it to the list the presenter finds for the given path and yielding one
 * event item per row. The generic base holds the whole flow, and each subclass fixes the plugin
 * and column names. The scheme variant also filters the grid by the document taken from the path
 * before the dialog opens, and marks its items with IsOne. For schemes, the existing list is
 * cleared first, so a new selection replaces it.
 */
using System;
using System.Collections.Generic;
using ralraRex.Kiz.Extensions.Markings;

namespace ralraRex.Client.Core.Constants
{
    /// <summary>
    /// представляет базовый класс создателя настроек отправки КИЗ системной опции.
    /// </summary>
    public abstract class BaseKizSendingSettingCreator<T> : IKizSendingSettingCreator
        where T : KizSendingSettingBase, new()
    {
        /// <summary>
        /// The plugin name goes to AppManager.GetPluginView; the two column names are read from
        /// every selected row to get the id and the name.
        /// </summary>
        private readonly string _pluginName;

        private readonly string _columnGuid;

        private readonly string _columnName;

        protected BaseKizSendingSettingCreator(string pluginName, string columnGuid, string columnName)
        {
            _pluginName = pluginName;
            _columnGuid = columnGuid;
            _columnName = columnName;
        }

        /// <summary>
        /// Runs after the plugin and its first grid are obtained but before the dialog is shown, so
        /// overrides can filter the grid; the base does nothing.
        /// </summary>
        protected virtual void BeforeShowPlugin(MetaData.Client.PluginFormView pluginFormView, MetaData.Core.IGridController grid,
                System.Collections.Generic.IEnumerable<Tuple<Guid, Guid>> path)
        {
        }

        /// <summary>
        /// Builds the item yielded for each selected row; the first argument is false here and in
        /// the scheme override.
        /// </summary>
        protected virtual SysOptionKizSendingSettingEventItem CreateEventItem(Guid id, string name)
        {
            return new SysOptionKizSendingSettingEventItem(false, id, name);
        }

        /// <summary>
        /// Iterator method: the plugin opens only when enumeration starts and is disposed when it
        /// ends or is abandoned, so nothing is cached or added unless the result is enumerated.
        /// </summary>
        public System.Collections.Generic.IEnumerable<SysOptionKizSendingSettingEventItem> Create(object current, object parent,
                System.Collections.Generic.IEnumerable<Tuple<Guid, Guid>> path, UCSysOptionKizSendingSettingPresenter presenter)
        {
            using (var plugin = MetaData.Client.AppManager.GetPluginView(_pluginName))
            {
                var grid = plugin.Grid(0);
                BeforeShowPlugin(plugin, grid, path);

                // Any dialog result other than OK yields an empty sequence, and the using block
                // still disposes the plugin.
                var dialogResult = plugin.Show(MetaData.Core.ESelectMode.Multi);
                if (dialogResult != System.Windows.Forms.DialogResult.OK)
                {
                    yield break;
                }

                // Item2 of the result is treated as the list that receives the new settings.
                var found = UCSysOptionKizSendingSettingPresenter.FindItemAndList(path);
                // Scheme settings replace the existing list content instead of being appended to
                // it.
                if (found.Item2 != null && typeof(T) == typeof(KizSendingSettingScheme))
                {
                    found.Item2.Clear();
                }

                // If Item2 is null or is not a list of T, the settings go into a new local list
                // instead.
                var createdList = found.Item2 as System.Collections.Generic.IList<T>
                    ?? new System.Collections.Generic.List<T>();

                foreach (var row in grid.SelectedRows())
                {
                    var id = (Guid)row[_columnGuid];
                    var name = (string)row[_columnName];

                    var created = new T
                    {
                        Id = id,
                        Name = name
                    };

                    // Each setting is cached by id and name before the presenter adds it to the
                    // list.
                    UCSysOptionKizSendingSettingPresenter.ToCache(created, id, name);
                    UCSysOptionKizSendingSettingPresenter.AddItem(createdList, created);

                    yield return CreateEventItem(id, name);
                }
            }
        }
    }

    /// <summary>
    /// представляет класс, который создает настройки документа отправки системной опции КИЗ.
    /// </summary>
    public class DocumentKizSendingSettingCreator : BaseKizSendingSettingCreator<KizSendingSettingDocument>
    {
        /// <summary>
        /// Each subclass only fixes the plugin name and the id and name column names.
        /// </summary>
        public DocumentKizSendingSettingCreator() : base("KIZ_SENDING_SETTING_DOCUMENT", "GUID", "NAME")
        {
        }

    }

    /// <summary>
    /// представляет класс, который создает настройки склада отправки системной опции КИЗ.
    /// </summary>
    public class StoreKizSendingSettingCreator : BaseKizSendingSettingCreator<KizSendingSettingStore>
    {
        public StoreKizSendingSettingCreator() : base("STORE", "ID_STORE_GLOBAL", "NAME")
        {
        }
    }

    /// <summary>
    /// представляет класс, который создает настройки контрагента отправки системной опции КИЗ.
    /// </summary>
    public class ContractorKizSendingSettingCreator : BaseKizSendingSettingCreator<KizSendingSettingContractor>
    {
        public ContractorKizSendingSettingCreator() : base("CONTRACTOR", "ID_CONTRACTOR_GLOBAL", "NAME")
        {
        }
    }

    /// <summary>
    /// представляет класс, который создает настройки группы контрагента отправки системной опции КИЗ.
    /// </summary>
    public class ContractorGroupKizSendingSettingCreator : BaseKizSendingSettingCreator<KizSendingSettingContractorGroup>
    {
        public ContractorGroupKizSendingSettingCreator() : base("CONTRACTOR_GROUP", "ID_CONTRACTOR_GROUP_GLOBAL", "NAME")
        {
        }
    }

    /// <summary>
    /// представляет класс, который создает настройки схемы отправки системной опции КИЗ.
    /// </summary>
    public class SchemeKizSendingSettingCreator : BaseKizSendingSettingCreator<KizSendingSettingScheme>
    {
        public SchemeKizSendingSettingCreator() : base("KIZ_SENDING_SETTING_SCHEME", "GUID", "NAME")
        {
        }

        /// <summary>
        /// Sets IsOne on scheme items, which the base item does not set.
        /// </summary>
        protected override SysOptionKizSendingSettingEventItem CreateEventItem(Guid id, string name)
        {
            return new SysOptionKizSendingSettingEventItem(false, id, name)
            {
                IsOne = true
            };
        }

        protected override void BeforeShowPlugin(MetaData.Client.PluginFormView pluginFormView, MetaData.Core.IGridController grid,
                System.Collections.Generic.IEnumerable<Tuple<Guid, Guid>> path)
        {
            // Only the first path entry is examined, because the loop returns on its first pass;
            // an empty path leaves the grid unfiltered.
            foreach (var pair in path)
            {
                var entity = UCSysOptionKizSendingSettingPresenter.Entities.ContainsKey(pair.Item2)
                    ? UCSysOptionKizSendingSettingPresenter.Entities[pair.Item2]
                    : null;

                // When the first entry's Item2 is not cached as a document setting, no filter is
                // applied.
                if (!(entity is KizSendingSettingDocument doc))
                {
                    return;
                }

                var list = new System.Collections.ArrayList
                    {
                        doc.Id
                    };

                // Passes a one-element list holding that document's Id as the filter values for
                // the DOCUMENT_TYPE column.
                grid.SetFilterValues("DOCUMENT_TYPE", list);
                return;
            }
        }
    }
}
