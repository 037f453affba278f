/*
 * Saves and loads both column layouts and the view flag as one XML document. The root "xml"
 * element holds CompactView plus the CompactSettings and NormalSettings sections, with one child
 * per column named after its enum value. Loading starts from defaults and overwrites only what the
 * file provides. Load and save failures are logged and not rethrown, so the grid always gets a
 * usable layout.
 */
using System;
using System.IO;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.Invoice.Client.DigitalInvoicesImport.Import.CustomGoodsConcur
{
    internal class CustomConcurFormGridGoodsColumnSettingsXmlStore
    {
        private static readonly string FILE_NAME = "CustomConcurFormGridGoodsColumnSettings.xml";

        private static readonly string TAG_COMPACT_VIEW = "CompactView";
        private static readonly string TAG_NORMAL_SETTINGS = "NormalSettings";
        private static readonly string TAG_COMPACT_SETTINGS = "CompactSettings";

        /// <summary>
        /// The path is computed once, in static initialisation, from Utils.TempDir().
        /// </summary>
        private static readonly string SettingsFilePath = Path.Combine(Utils.TempDir(), FILE_NAME);

        public void Default(CustomConcurFormGridGoodsColumnSettings settings)
        {
            settings.DefaultCompact();
            settings.DefaultNormal();
        }

        /// <summary>
        /// Each view is filled one column at a time, and a column without a node gets its default.
        /// A section that is absent resets that whole view. Example: a file saved while compact
        /// view was active has no matched-goods nodes under CompactSettings, so those compact
        /// entries come back as defaults.
        /// </summary>
        private void FillColumns(CustomConcurFormGridGoodsColumnSettings settings, XmlNode root)
        {
            var normalNode = root.SelectSingleNode(TAG_NORMAL_SETTINGS);
            if (normalNode != null)
            {
                foreach (CustomConcurFormGridGoodsColumn column in System.Enum.GetValues(typeof(CustomConcurFormGridGoodsColumn)))
                {
                    var colNode = normalNode.SelectSingleNode(column.ToString());
                    settings.AddNormalColumn(column, colNode == null
                        ? CustomConcurFormGridGoodsColumnSetting.Default(column)
                        : CustomConcurFormGridGoodsColumnSetting.CreateFrom(colNode));
                }
            }
            else
            {
                settings.DefaultNormal();
            }

            {
                var compactNode = root.SelectSingleNode(TAG_COMPACT_SETTINGS);
                if (compactNode != null)
                {
                    foreach (CustomConcurFormGridGoodsColumn column in System.Enum.GetValues(typeof(CustomConcurFormGridGoodsColumn)))
                    {
                        var colNode = compactNode.SelectSingleNode(column.ToString());
                        settings.AddCompactColumn(column, colNode == null
                            ? CustomConcurFormGridGoodsColumnSetting.Default(column)
                            : CustomConcurFormGridGoodsColumnSetting.CreateFrom(colNode));
                    }
                }
                else
                {
                    settings.DefaultCompact();
                }
            }
        }

        /// <summary>
        /// With no file, this returns the defaults, including CompactView set to true. If reading
        /// fails partway, entries read before the failure stay in place and the rest stay at
        /// defaults. The error is logged together with the file's text.
        /// </summary>
        public CustomConcurFormGridGoodsColumnSettings LoadSettings()
        {
            var settings = new CustomConcurFormGridGoodsColumnSettings();
            if (File.Exists(SettingsFilePath))
            {
                try
                {
                    var doc = new XmlDocument();
                    doc.Load(SettingsFilePath);
                    var root = doc.SelectSingleNode("xml");
                    settings.CompactView = Utils.GetBool(root, TAG_COMPACT_VIEW);
                    FillColumns(settings, root);
                }
                catch (Exception ex)
                {
                    Logger.Error($"Ошибка при загрузке файла настроек {SettingsFilePath}: {ex}\r\nСодержимое файла настроек: {ReadContentsForLog(SettingsFilePath)}");
                }
            }
            return settings;
        }

        /// <summary>
        /// Never throws. If the file cannot be read, a placeholder with the error message is
        /// returned, so the caller's log call still succeeds.
        /// </summary>
        private static string ReadContentsForLog(string path)
        {
            try
            {
                return File.ReadAllText(path);
            }
            catch (Exception ex)
            {
                return $"<не удалось прочитать: {ex.Message}>";
            }
        }

        /// <summary>
        /// Both sections are written whatever the active view is. CompactView is stored as "1" or
        /// "0". A failed save is only logged, and the in-memory settings are kept.
        /// </summary>
        public void SaveSettings(CustomConcurFormGridGoodsColumnSettings settings)
        {
            var compactView = settings.CompactView;
            var doc = new XmlDocument();
            var root = Utils.AddNode(doc, "xml");
            var compactViewNode = Utils.AddNode(root, TAG_COMPACT_VIEW);
            compactViewNode.InnerText = compactView ? "1" : "0";

            {
                var compactSettings = Utils.AddNode(root, TAG_COMPACT_SETTINGS);
                foreach (var column in settings.CompactColumns)
                {
                    column
                        .Value
                        .Serialize(Utils.AddNode(compactSettings, column.Key.ToString()));
                }
            }
            {
                var normalSettings = Utils.AddNode(root, TAG_NORMAL_SETTINGS);
                foreach (var column in settings.NormalColumns)
                {
                    column
                        .Value
                        .Serialize(Utils.AddNode(normalSettings, column.Key.ToString()));
                }
            }

            try
            {
                doc.Save(SettingsFilePath);
            }
            catch (Exception ex)
            {
                Logger.Error($"Ошибка при сохранении файла настроек {SettingsFilePath}: {ex}");
            }
        }
    }
}
