/*
 * Main-menu entry points for the unified reference book. EsVisibleAction hides the menu items when
 * the module licence check fails. Each IPluginModule class first checks the licence, then checks
 * permission to open a view named by a mnemocode, and then opens that view as a list.
 */
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Enums;

namespace ralraRex.UnifiedReferenceBook.Actions
{
    public class EsVisibleAction : IVisible
    {
        #region Methods

        public bool IsVisible(IPluginForm pluginForm, MetaGrid metaGrid)
        {
            // Visibility uses the non-throwing Try check, so an unlicensed module only hides the
            // item.
            bool isLic = MetaData.LicenseChecker.TryModuleLicensed(MetaData.LicensedModules.UnifiedReferenceBook);
            return isLic;
        }

        #endregion
    }

    public class EsEf2Action : IPluginModule
    {
        public void Execute()
        {
            LicenseChecker.IsModuleLicensed(LicensedModules.UnifiedReferenceBook);

            // The permission check comes before opening the view, and both calls must use the same
            // mnemocode string, or the check guards a different view.
            AppManager.CheckOpenPermission(@"ES_EF2");
            AppManager.Execute(@"ES_EF2", EFormKind.List);
        }
    }

    public class EsAtcAction : IPluginModule
    {
        public void Execute()
        {
            LicenseChecker.IsModuleLicensed(LicensedModules.UnifiedReferenceBook);

            AppManager.CheckOpenPermission(@"ES_ATC");
            AppManager.Execute(@"ES_ATC", EFormKind.List);
        }
    }

    public class EsFarmgroupAction : IPluginModule
    {
        public void Execute()
        {
            LicenseChecker.IsModuleLicensed(LicensedModules.UnifiedReferenceBook);

            AppManager.CheckOpenPermission(@"ES_FARMGROUP");
            AppManager.Execute(@"ES_FARMGROUP", EFormKind.List);
        }
    }

    public class EsGroupAction : IPluginModule
    {
        public void Execute()
        {
            LicenseChecker.IsModuleLicensed(LicensedModules.UnifiedReferenceBook);

            AppManager.CheckOpenPermission(@"ES_GROUP");
            AppManager.Execute(@"ES_GROUP", EFormKind.List);
        }
    }

    public class EsSupplierAction : IPluginModule
    {
        public void Execute()
        {
            LicenseChecker.IsModuleLicensed(LicensedModules.UnifiedReferenceBook);

            AppManager.CheckOpenPermission(@"ES_SUPPLIER");
            AppManager.Execute(@"ES_SUPPLIER", EFormKind.List);
        }
    }

    public class EsReplicationConfigAction : IPluginModule
    {
        public void Execute()
        {
            LicenseChecker.IsModuleLicensed(LicensedModules.UnifiedReferenceBook);

            AppManager.CheckOpenPermission(@"ES_REPLICATION_CONFIG");
            AppManager.Execute(@"ES_REPLICATION_CONFIG", EFormKind.List);
        }
    }
}
