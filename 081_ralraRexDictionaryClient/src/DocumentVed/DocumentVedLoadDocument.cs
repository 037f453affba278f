/*
 * Grid action that opens the journal for a row's document type through DocumentVedLoadPlugin and,
 * once that journal has selected the same document, runs the journal's own "edit" action on it.
 * Execute subscribes to the plugin's RowSelected event before calling plugin.Execute, so the
 * handler is attached before the form is shown. The handler reads the first grid's actions from
 * the sending form's MetaPlugin and hands the first one with ButtonCode "edit" to OpenDoument,
 * together with that form's first grid and its selected row.
 */
using System.Collections.Generic;
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System.Windows.Forms;

namespace ralraRex.Dictionary.Client.DocumentVed
{
    public class DocumentVedLoadDocument : IPluginGridAction
    {
        private void OpenDoument(MetaActionPluginGrid metaAction, IGridController grid, DataRow row)
        {
            // The created object is tried as a Form, then as an IPluginModule, then as an
            // IPluginGridAction, and an object matching none of these is ignored.
            object o = Utils.CreateInstance(metaAction.NetType.AssemblyName, metaAction.NetType.TypeName);

            if (o is Form)
            {
                Form form = (Form) o;
                AppManager.RegisterForm(form, "");
                form.Show();
            }
            else if (o is IPluginModule)
            {
                IPluginModule pluginModule = (IPluginModule)o;
                pluginModule.Execute();
            }
            else if (o is IPluginGridAction)
            {
                IPluginGridAction gridAction = (IPluginGridAction)o;
                gridAction.Execute(grid, row);
            }
        }

        #region IPluginGridAction Members

        public void Execute(IGridController grid, DataRow row)
        {
            DocumentVedLoadPlugin plugin = new DocumentVedLoadPlugin();
            plugin.RowSelected += (sender, e) =>
            {
                PluginFormView view = (PluginFormView) sender;
                MetaPlugin mPlugin = view.MetaPlugin;
                // Only the first MetaGrids entry is searched, and if it is not a MetaGrid no edit
                // action is found and nothing opens.
                MetaGrid mGrid = mPlugin.MetaGrids[0] as MetaGrid;
                MetaActionPluginGrid mActionEdit = null;
                if (mGrid != null)
                {
                    foreach (MetaActionPluginGrid ma in mGrid.MetaActionGrid)
                    {
                        if (ma.ButtonCode == "edit")
                        {
                            mActionEdit = ma;
                            break;
                        }
                    }
                }
                if (mActionEdit != null)
                {
                    OpenDoument(mActionEdit,  view.Grid(0), view.Grid(0).SelectedRow());
                }
            };
            plugin.Execute(grid, row);
        }

        public bool IsEnabled(IGridController grid, DataRow row)
        {
            return grid != null && row != null;
        }
        #endregion
    }
}
