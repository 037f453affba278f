/*
 * Scans the metadata XML configuration for Id elements and logs each empty, malformed or repeated
 * value, together with the element path built by NodeInfo. CheckAll is the entry that runs this
 * GUID check. A missing configuration file throws instead of being logged.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Enums;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;

namespace ralraRex.Designer.MetaTest
{
    /// <summary>
    /// Диагностика модулей
    /// </summary>
    public class MetadataChecker
    {
        /// <summary>
        /// Все провреки
        /// </summary>
        public void CheckAll()
        {
            Logger.Info("Диагностика модулей....");
            CheckGuid();
        }
        /// <summary>
        /// Проверка уникальности идентификаторов
        /// </summary>
        public void CheckGuid()
        {
            Logger.Info("Проверка уникальности кодов");

            var m = new MetaStoreXml_BL();
            string configFile = m.ConfigFile;

            if (!File.Exists(configFile)) {
                throw new Exception(string.Format("Не найден конфигурационный файл: {0}", configFile));
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(configFile);

            Dictionary<string, XmlNode> codes = new Dictionary<string, XmlNode>();
            // //Id matches Id elements at any depth in document order, so the first occurrence of
            // a value is the one remembered.
            foreach (XmlNode node in doc.SelectNodes("//Id"))
            {
                string code = Utils.GetString(node, ".");

                string msg;
                // пусто
                if (String.IsNullOrEmpty(code))
                {
                    msg = NodeInfo(node);
                    Logger.Error(string.Format("Не заполнен Id, {0}", msg));
                    continue;
                }
                // не допустимy
                try
                {
                    // Only whether parsing throws matters; the Guid value itself is not kept.
                    Guid g = new Guid(code);
                }
                catch
                {
                    Logger.Error(string.Format("Ошибка в формате GUID Id = {0}", code));
                    continue;
                }

                // Keys are compared as exact strings, so the same GUID in a different letter case
                // or format is not reported. Each later duplicate is reported against the first
                // stored node.
                if (codes.ContainsKey(code))
                {
                    var n1 = NodeInfo(node);
                    var n2 = NodeInfo(codes[code]);
                    Logger.Error(string.Format("Дублирование Id={0}", code));
                    Logger.Error(string.Format("  Значение 1: {0}", n1));
                    Logger.Error(string.Format("  Значение 2: {0}", n2));
                }
                else
                {
                    codes.Add(code, node);
                }
            }
        }

        /// <summary>
        /// Builds the path by prepending each ancestor's name while walking up; for example, an Id
        /// under Config/Form gives /#document/Config/Form/Id. It uses names only, without indexes,
        /// so sibling elements share a path.
        /// </summary>
        public string NodeInfo(XmlNode node)
        {
            string res = "";
            while (node != null)
            {
                res = string.Format("/{0}", node.Name) + res;
                node = node.ParentNode;
            }
            return res;
        }
    }
}
