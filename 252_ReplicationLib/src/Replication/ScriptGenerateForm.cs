/*
 * Turns the replication configuration into an SQL script, then saves it to a file or runs it on
 * chosen databases. InitializeForm must be called before any button is used, because every handler
 * reads repConfig; it also enables only the panel that matches IsSnapshot. Both generate handlers
 * build the script into a StringBuilder through ScriptGenerate, hand it to SaveToFile and then
 * close the form. If generation or saving throws, a message box shows the error and the form stays
 * open. The apply handler builds the general script once and runs that same text on each checked
 * connection.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;
using ralraRex.CommonEx;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.TracePanel;
using ReplicationLib;

namespace Replication
{
    public partial class ScriptGenerateForm : BaseDialogForm
    {
        /// <summary>
        /// Set only by InitializeForm, so it is null until that call.
        /// </summary>
        RepConfig repConfig;

        public ScriptGenerateForm()
        {
            InitializeComponent();
        }

        public void InitializeForm(RepConfig _repConfig)
        {
            repConfig = _repConfig;
            // The two flags are opposites, so exactly one of the generation panels is usable at a
            // time.
            panelGeneral.Enabled = !repConfig.IsSnapshot;
            panelSnapshot.Enabled = repConfig.IsSnapshot;
        }

        private void buttonGenerateStartRepl_Click(object sender, EventArgs e)
        {
            try
            {
                TraceController.Clear();
                var sb = new System.Text.StringBuilder();
                var scriptGenerate = new ScriptGenerate(repConfig.Parent);
                // If generation throws, the catch below shows the message and nothing is saved.
                scriptGenerate.GenerateStartReplScript(sb, repConfig);
                SaveToFile(sb, "1_replication start.sql");
                // This runs even when the save dialog was cancelled, because SaveToFile simply
                // returns in that case.
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Генерация скрипта", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void buttonApplay_Click(object sender, EventArgs e)
        {
            var form = new CheckedListBoxForm();
            // Every configured connection is added already checked, so the user unticks the
            // databases to skip.
            foreach (ConnectionStringInfo item in AppConfig.ConnectionStringList)
            {
                form.CheckedListBox.Items.Add(item, true);
            }

            var scriptGenerate = new ScriptGenerate(repConfig.Parent);

            // With no configured connections, no dialog appears and nothing is generated or run.
            if (form.CheckedListBox.Items.Count > 0)
            {
                form.UcButtonsPanel.ButtonOk.Text = "Выполнить";
                form.Text = "Список БД на которых следует выполнить скрипт";
                form.ShowDialog();
                if (form.DialogResult == DialogResult.OK)
                {
                    var sb = new System.Text.StringBuilder();
                    // The script is generated only after OK and only once, so every selected
                    // database gets identical text.
                    scriptGenerate.GenerateGeneralReplScript(sb, repConfig);
                    var script = sb.ToString();
                    System.Diagnostics.Trace.WriteLine(script);

                    System.Diagnostics.Trace.WriteLine("Выполнение скрипта репликации...");
                    // Runs in list order; a failing database is reported and the loop goes on
                    // with the remaining ones.
                    foreach (ConnectionStringInfo connStrInfo in form.CheckedListBox.CheckedItems)
                    {
                        System.Diagnostics.Trace.WriteLine(string.Format("{0}", connStrInfo));
                        try
                        {
                            Utils.ExecuteScript(script, connStrInfo.ConnectionString);
                        }
                        catch (Exception ex)
                        {
                            System.Diagnostics.Trace.WriteLine(string.Format("{0}: {1}", connStrInfo, ex.Message));
                        }
                    }

                    System.Diagnostics.Trace.WriteLine(string.Format("Скрипт успешно применен, размер скрипта {0} байт", sb.Length));
                }
            }
        }

        private void buttonGenerateGeneralRepl_Click(object sender, EventArgs e)
        {
            try
            {
                TraceController.Clear();
                var sb = new System.Text.StringBuilder();
                var scriptGenerate = new ScriptGenerate(repConfig.Parent);
                scriptGenerate.GenerateGeneralReplScript(sb, repConfig);
                SaveToFile(sb, "2_replication.sql");
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Генерация скрипта", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void SaveToFile(System.Text.StringBuilder sb, string _fileName)
        {
            var scriptFilePath = AppConfig.ResultScriptFolder;
            string fileName = string.Empty;
            var saveFileDialog = new SaveFileDialog();
            // The configured folder is used only when it is set; otherwise the dialog keeps its
            // default start folder.
            if (!string.IsNullOrEmpty(scriptFilePath))
            {
                saveFileDialog.InitialDirectory = scriptFilePath;
            }
            saveFileDialog.FileName = _fileName;
            saveFileDialog.Filter = "sql files (*.sql)|*.sql";
            // RestoreDirectory puts the process's current directory back after the dialog, so
            // browsing does not change later relative paths.
            saveFileDialog.RestoreDirectory = true;
            DialogResult dr = saveFileDialog.ShowDialog();
            if (dr == DialogResult.OK)
            {
                fileName = saveFileDialog.FileName;
                if (!string.IsNullOrEmpty(fileName))
                {
                    if (File.Exists(fileName))
                    {
                        File.Delete(fileName);
                    }

                    // Code page 1251 is the Windows Cyrillic encoding, so the file is written in
                    // that encoding and not in UTF-8.
                    System.Text.Encoding CP1251 = System.Text.Encoding.GetEncoding(1251);
                    // The writer opens in append mode, but the delete above means it always starts
                    // from an empty file.
                    using (var file = new StreamWriter(fileName, true, CP1251))
                    {
                        file.Write(sb.ToString());
                    }
                    System.Diagnostics.Trace.WriteLine(string.Format("Скрипт сохранен в файл: {0}", fileName));
                }
            }
        }
    }
}
