/*
 * Keeps two lists of record keys, one for stores and one for contractors, and shows them in one
 * list box with names read from the database. The add buttons open a plug-in selection view in
 * multi-select mode and append the chosen row keys to the matching list; the remove button deletes
 * the key behind the selected line. Callers may change StoreList and ContractorList directly, so
 * an Application.Idle handler compares a text snapshot of both lists with the one last drawn and
 * rebuilds the display when they differ. RefreshList is the one place that rebuilds, and it
 * records the snapshot.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.CommonEx.Controls
{
    /// <summary>
    /// Набор складов и контрагентов (ключи в StoreList и ContractorList): список выбранных и
    /// кнопки добавить склады (справочник STORE), добавить контрагентов (справочник CONTRACTOR)
    /// и удалить выбранную строку. Списки можно менять и снаружи: список на экране следует за
    /// ними.
    /// </summary>
    public class ucStoreContractorMultiSelect : UserControl
    {
        private readonly List<long> storeList = new List<long>();
        private readonly List<long> contractorList = new List<long>();
        private readonly ListBox listBox;
        /// <summary>
        /// Starts as empty text, which differs from the ";" snapshot of two empty lists, so the
        /// first idle tick while visible draws the list.
        /// </summary>
        private string shown = string.Empty;

        public ucStoreContractorMultiSelect()
        {
            listBox = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Right, Width = 130, FlowDirection = FlowDirection.TopDown };
            Button addStores = new Button { Text = "Склады...", Width = 120 };
            Button addContractors = new Button { Text = "Контрагенты...", Width = 120 };
            Button remove = new Button { Text = "Удалить", Width = 120 };
            buttons.Controls.AddRange(new Control[] { addStores, addContractors, remove });
            Controls.Add(listBox);
            Controls.Add(buttons);

            addStores.Click += delegate { AddFromPlugin("STORE", storeList); };
            addContractors.Click += delegate { AddFromPlugin("CONTRACTOR", contractorList); };
            remove.Click += delegate { RemoveSelected(); };
            // Application.Idle is a static event; the subscription holds this control until
            // Dispose removes it.
            Application.Idle += OnIdle;
        }

        /// <summary>Ключи выбранных складов.</summary>
        public List<long> StoreList
        {
            get { return storeList; }
        }

        /// <summary>Ключи выбранных контрагентов.</summary>
        public List<long> ContractorList
        {
            get { return contractorList; }
        }

        /// <summary>
        /// One displayed line: the key and which list it came from, so removal knows where to
        /// delete; ToString gives the list box its caption.
        /// </summary>
        private class Entry
        {
            public bool IsStore;
            public long Id;
            public string Text;

            public override string ToString()
            {
                return Text;
            }
        }

        private void AddFromPlugin(string mnemocode, List<long> target)
        {
            using (PluginFormView form = AppManager.GetPluginView(mnemocode))
            {
                form.Show(ESelectMode.Multi);
                // When SelectResult is false the lists are left as they are.
                if (!form.SelectResult)
                    return;
                IGridController grid = form.Grid(0);
                foreach (DataRow row in grid.SelectedRows())
                {
                    long id = grid.RowId(row);
                    // Zero keys are skipped and keys already present are not added again, so this
                    // path never adds a duplicate.
                    if (id != 0 && !target.Contains(id))
                        target.Add(id);
                }
            }
            RefreshList();
        }

        private void RemoveSelected()
        {
            Entry entry = listBox.SelectedItem as Entry;
            if (entry == null)
                return;
            (entry.IsStore ? storeList : contractorList).Remove(entry.Id);
            RefreshList();
        }

        private string Snapshot()
        {
            // Stores 1 and 2 with contractor 7 give "1,2;7"; the semicolon keeps the two lists
            // apart.
            return string.Join(",", storeList) + ";" + string.Join(",", contractorList);
        }

        private void OnIdle(object sender, EventArgs e)
        {
            // A hidden or disposed control skips the database read; a change made while hidden is
            // drawn on the first idle tick after the control is shown again.
            if (Visible && !IsDisposed && Snapshot() != shown)
                RefreshList();
        }

        /// <summary>
        /// Показывает списки заново, с названиями складов и контрагентов.
        /// </summary>
        public void RefreshList()
        {
            // The snapshot is taken first, so the idle handler does not call this again for the
            // same lists, even when no names could be read.
            shown = Snapshot();
            listBox.BeginUpdate();
            try
            {
                listBox.Items.Clear();
                Dictionary<long, string> storeNames = LoadNames("STORE", "ID_STORE", storeList);
                Dictionary<long, string> contractorNames = LoadNames("CONTRACTOR", "ID_CONTRACTOR", contractorList);
                // Contractors are listed before stores, each in list order.
                foreach (long id in contractorList)
                    listBox.Items.Add(new Entry { Id = id, Text = "Контрагент: " + Name(contractorNames, id) });
                foreach (long id in storeList)
                    listBox.Items.Add(new Entry { IsStore = true, Id = id, Text = "Склад: " + Name(storeNames, id) });
            }
            finally
            {
                listBox.EndUpdate();
            }
        }

        private static string Name(Dictionary<long, string> names, long id)
        {
            string name;
            // A key with no row, or whose lookup failed, is shown as its number; a NULL name
            // leaves only the prefix.
            return names.TryGetValue(id, out name) ? name : id.ToString();
        }

        private static Dictionary<long, string> LoadNames(string table, string keyColumn, List<long> ids)
        {
            Dictionary<long, string> names = new Dictionary<long, string>();
            // An empty list returns at once, since an IN with no values is not valid SQL.
            if (ids.Count == 0)
                return names;
            try
            {
                // Each key goes as its own BigInt parameter @ID0, @ID1 and so on; only the table
                // and column names, constants at both call sites, are placed in the SQL text.
                using (SqlConnection connection = new SqlConnection(new DataService_BL().ConnectionString))
                using (SqlCommand command = new SqlCommand { Connection = connection })
                {
                    List<string> parameters = new List<string>();
                    for (int i = 0; i < ids.Count; i++)
                    {
                        parameters.Add("@ID" + i);
                        command.Parameters.Add("@ID" + i, SqlDbType.BigInt).Value = ids[i];
                    }
                    command.CommandText = string.Format("SELECT {0}, NAME FROM dbo.{1} WHERE {0} IN ({2})", keyColumn, table, string.Join(", ", parameters));
                    connection.Open();
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                            names[reader.GetInt64(0)] = reader.IsDBNull(1) ? null : reader.GetString(1);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Only SQL errors are caught and logged; the names read so far, possibly none, are
                // returned, and missing ones show as keys.
                Logger.ErrorException("Названия складов и контрагентов не прочитаны", ex);
            }
            return names;
        }

        protected override void Dispose(bool disposing)
        {
            // Leaving the static Idle event releases the control and stops idle refreshes after
            // disposal.
            Application.Idle -= OnIdle;
            base.Dispose(disposing);
        }
    }
}
