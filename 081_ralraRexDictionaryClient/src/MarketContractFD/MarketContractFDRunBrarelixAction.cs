/*
 * Grid action that finds PriceCompareApp.exe and starts it with the "/marketing" argument. It
 * tries each source in turn: the path saved in the BRARELIX_SETTINGS session XML, registry app
 * paths, a search of that registry folder, a search of every logical drive, and finally a file
 * dialog. Each step runs only if no existing file has been found yet. After a launch, the path is
 * written back to the settings when it differs from the saved one, and the settings XML is created
 * first if none existed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using ralraRex.CommonEx;
using ralraRex.MetaData.Client.Settings;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.MarketContractFD
{
    /// <summary>
    /// Запуск СПО Эприка
    /// </summary>
    public class MarketContractFDRunBrarelixAction : IPluginGridAction
    {
        /// <summary>
        /// Запуск СПО Эприка
        /// </summary>
        public void Execute(IGridController gridController, DataRow row)
        {
            // oldPath keeps the saved value so the settings are rewritten only when the path
            // changes.
            string prevPath = null, oldPath = null;
            XmlDocument sessions = SettingsManager.LoadSessings("BRARELIX_SETTINGS");

            // prevPath is still null here and File.Exists(null) is false, so only the sessions
            // check decides this branch.
            if (!File.Exists(prevPath) && sessions != null)
            {
                XmlNode node = sessions.SelectSingleNode("xml/FileName");
                oldPath = node.InnerText;
                prevPath = node.InnerText;
            }

            if (!File.Exists(prevPath))
            {
                List<AppPath> list = new List<AppPath>();
                RegistryUtils.GetAppPath(list);
                // Takes the first registry entry whose name ends with the exe name and whose
                // default value is not empty.
                AppPath path = list.Where(a => a.Name.EndsWith("PriceCompareApp.exe") && !string.IsNullOrEmpty(a.DefaultValue)).FirstOrDefault();
                if (path != null)
                {
                    // The default value may be the exe itself or its folder; for example, "C:\App"
                    // becomes "C:\App\PriceCompareApp.exe".
                    prevPath = path.DefaultValue.EndsWith("PriceCompareApp.exe") ? path.DefaultValue : Path.Combine(path.DefaultValue, "PriceCompareApp.exe");
                }

                if (!File.Exists(prevPath))
                {
                    // If no registry entry matched, prevPath is null, GetDirectoryName returns
                    // null and Directory.Exists is false, so the folder search is skipped.
                    string dirName = Path.GetDirectoryName(prevPath);
                    if (Directory.Exists(dirName))
                    {
                        string e = FileSearch.Search(dirName, "PriceCompareApp.exe", null);
                        if (File.Exists(e))
                        {
                            prevPath = e;
                        }
                    }
                }
            }

            if (!File.Exists(prevPath))
            {
                // Drives are scanned in the order returned, and the loop stops at the first drive
                // where the file is found.
                string[] drives = Directory.GetLogicalDrives();
                foreach (string d in drives)
                {
                    string e = FileSearch.SearchWithProgress(d, "PriceCompareApp.exe");
                    if (File.Exists(e))
                    {
                        prevPath = e;
                        break;
                    }
                }
            }

            if (!File.Exists(prevPath))
            {
                using (OpenFileDialog ofd = new OpenFileDialog())
                {
                    if (ofd.ShowDialog() == DialogResult.OK &&
                        Path.GetFileName(ofd.FileName) == "PriceCompareApp.exe")
                    {
                        prevPath = ofd.FileName;
                    }
                }
            }

            if (File.Exists(prevPath))
            {
                // The process is started without waiting for it to finish.
                new Process()
                {
                    StartInfo =
                        {
                            FileName = prevPath,
                            Arguments = "/marketing"
                        }
                }.Start();

                if (sessions == null)
                {
                    // Builds an empty xml/FileName structure so the SelectSingleNode call below
                    // finds the node to fill.
                    sessions = new XmlDocument();
                    sessions.AppendChild(sessions.CreateProcessingInstruction("xml", "version='1.0' encoding='utf-8'"));
                    XmlNode rootNode = Utils.AddNode(sessions, "xml", null);
                    XmlNode fileNameNode = sessions.CreateElement("FileName");
                    fileNameNode.InnerText = string.Empty;
                    rootNode.AppendChild(fileNameNode);
                }

                // After the block above, sessions is never null here, so only the path comparison
                // decides whether to save.
                if (oldPath != prevPath && sessions != null)
                {
                    XmlNode node = sessions.SelectSingleNode("xml/FileName");
                    node.InnerText = prevPath;
                    SettingsManager.SaveSessings("BRARELIX_SETTINGS", sessions);
                }
            }
            else
            {
                MessageBoxEx.Show(string.Format("Файл запуска СПО Эприка '{0}' не найден", "PriceCompareApp.exe"));
            }
        }

        /// <summary>
        /// Кнопка 'Запуск СПО Эприка' доступна, если выделен хотя-бы одна строка в таблице контрактов
        /// </summary>
        /// <returns></returns>
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // The action is enabled whenever a row is selected; Execute itself does not read the
            // row.
            return (row != null) ? true : false;
        }
    }
}
