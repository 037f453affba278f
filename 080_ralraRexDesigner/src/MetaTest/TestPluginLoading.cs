/*
 * Loads each plugin's form inside a hidden MDI host form, checks its values and refreshes every
 * grid. It reads the first row through whichever row accessors the grid defines, then checks every
 * grid action with MetaTestUtils. A failure in one plugin is logged and the loop moves to the
 * next; the host form is disposed once all plugins are done.
 */
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Enums;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;
using System.Collections.Generic;
using System.Windows.Forms;
using System;
using System.Data;


namespace ralraRex.Designer.MetaTest
{
    /// <summary>
    /// Тестирование плагинов
    /// </summary>
    public class TestPluginLoading : IMetaTest
    {
        public void Execute(MetaTestDelegate progressChanged)
        {
            using (Form f = new Form())
            {
                // The host is off-screen and out of the taskbar; it must be an MDI container for
                // MdiParent below to accept it.
                f.ShowInTaskbar = false;
                f.IsMdiContainer = true;
                f.StartPosition = FormStartPosition.Manual;
                f.Size = new System.Drawing.Size(-50, -50);
                f.SetDesktopLocation(-50, -50);
                f.Show();
                var m = new MetaStoreXml_BL();
                List<MetaTypedObject> plugins = m.LoadList(EMetaType.Plugin);

                foreach (MetaPlugin plugin in plugins)
                {
                    try
                    {
                        PluginFormView control = AppManager.GetPluginView(plugin.Mnemocode);
                        progressChanged(string.Format("Плагин {0}: загрузка формы", control.MetaPlugin.Name));

                        // Showing and then hiding the view as an MDI child runs it through its
                        // load path without leaving it visible, and detaching afterwards frees it
                        // from the host.
                        control.MdiParent = f;
                        control.Show();
                        control.Hide();
                        control.MdiParent = null;

                        control.MetaPlugin.CheckValues();

                        foreach (GridController gc in control.GridControllers)
                        {
                            gc.RefreshData();
                            DataTable dt = gc.DataSource;
                            // With no data table or no rows, row is null and the accessor calls
                            // are skipped, but the grid's actions are still checked.
                            DataRow row = dt == null || dt.Rows.Count == 0 ? null : dt.Rows[0];
                            if (row != null)
                            {
                                if (!string.IsNullOrEmpty(gc.MetaGrid.RowId))
                                    gc.RowId(row);
                                if (!string.IsNullOrEmpty(gc.MetaGrid.RowGuid))
                                    gc.RowGuid(row);
                                if (!string.IsNullOrEmpty(gc.MetaGrid.RowCode))
                                    gc.RowText(row);
                                if (!string.IsNullOrEmpty(gc.MetaGrid.RowCode))
                                    gc.RowText(row);
                            }

                            foreach (MetaAction action in gc.MetaGrid.MetaActionGrid)
                            {
                                progressChanged(string.Format("Плагин {0}: действие {1}", control.Name, action.Text));
                                MetaTestUtils.CheckMetaAction(action);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Info("---------------------------------------------------------------");
                        Logger.Info(string.Format("Ошибка запуска плагина {0}", plugin.Mnemocode));
                        Logger.Info("---------------------------------------------------------------");
                        Logger.ErrorException(ex);
                    }
                    // Lets queued window messages run between plugins so progress updates and the
                    // host form stay responsive.
                    Application.DoEvents();
                }
            }
        }

        public override string ToString()
        {
            return @"Тестирование загрузки плагинов";
        }
    }
}
