/*
 * Opens the REPLICATION_SESSION plugin view and keeps its detail tabs in step with the focused
 * session row. Of the two detail pages, only the one that matches the row's REPLICATION_MODEL_E
 * value ("DOC" or anything else) stays in the tab control. Execute looks up both pages once and
 * keeps them in the pages field, so a page that was removed can be inserted again later. The focus
 * handler is wired before the form is registered and shown.
 */
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace ReplicationUI.Client
{
    class ReplicationSessionPluginModule : IPluginModule
    {
        /// <summary>
        /// Holds the two detail pages under the keys "DOC" and "NOT_DOC". A second Execute on the
        /// same instance would make Add throw, because both keys are already present.
        /// </summary>
        Dictionary<string, TabPage> pages = new Dictionary<string, TabPage>();
        public void Execute()
        {
            PluginFormView pfv = AppManager.GetPluginView("REPLICATION_SESSION");
            if (pfv == null)
                throw new Exception("Ошибка открытия плагина REPLICATION_SESSION");

            pfv.StartPosition = FormStartPosition.CenterParent;
            GridController gc = pfv.Grid(0) as GridController;

            if (gc == null)
                return;

            pages.Add("NOT_DOC", (pfv.Grid("SESSION_DETAIL_NOT_DOC") as GridController).GridControlPanel.Parent as TabPage);
            pages.Add("DOC", (pfv.Grid("SESSION_DETAIL_DOC") as GridController).GridControlPanel.Parent as TabPage); 

            TabControl tc = (pfv.Grid(1) as GridController).GridControlPanel.Parent.Parent as TabControl;

            gc.FocusedRowChanged += () =>
            {
                var row = gc.FocusedRow();

                if (row == null)
                    return;

                string sModelType = Utils.GetString(row["REPLICATION_MODEL_E"]);

                TabPage pageCurr = tc.SelectedTab;

                // This is read before any page is removed, because taking the selected page out
                // changes SelectedTab. Example: NOT_DOC is selected and a "DOC" row gets focus.
                // NOT_DOC is removed, DOC goes in at index 0, and DOC is selected.
                bool pageCurrIsDetPage = pages.ContainsValue(pageCurr);

                if (sModelType == "DOC" && tc.TabPages.Contains(pages["NOT_DOC"]))
                    tc.TabPages.Remove(pages["NOT_DOC"]);

                if (sModelType != "DOC" && tc.TabPages.Contains(pages["DOC"]))
                    tc.TabPages.Remove(pages["DOC"]);

                if (sModelType == "DOC" && !tc.TabPages.Contains(pages["DOC"]))
                {
                    tc.TabPages.Insert(0, pages["DOC"]);
                    if (pageCurrIsDetPage)
                        tc.SelectTab(pages["DOC"]);
                }

                if (sModelType != "DOC" && !tc.TabPages.Contains(pages["NOT_DOC"]))
                {
                    tc.TabPages.Insert(0, pages["NOT_DOC"]);
                    if (pageCurrIsDetPage)
                        tc.SelectTab(pages["NOT_DOC"]);
                }

                gc.Activate();
            };

            AppManager.RegisterForm(pfv, "");
            pfv.Show();
        }
    }
}
