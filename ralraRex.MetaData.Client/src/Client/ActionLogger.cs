/*
 * Writes and parses the action context XML: a root XML element holding PLUGIN, ID_USER, HOST and,
 * when set, COMMENT. The static methods do the conversion, while the single instance from
 * GetInstance only sends WriteAction to the program log.
 */
using System;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.MetaData.Client
{
    /// <summary>
    /// Журнал действий пользователей: контекст действия (кто, откуда, с каким комментарием)
    /// передаётся процедурам сохранения документов XML-строкой (@XML_LOGGER_CONTEXT).
    /// </summary>
    public class ActionLogger
    {
        private static readonly ActionLogger instance = new ActionLogger();

        private ActionLogger()
        {
        }

        public static ActionLogger GetInstance()
        {
            return instance;
        }

        public static string GetXmlContext(string pluginCode, Guid idUser)
        {
            return GetXmlContext(pluginCode, idUser, null);
        }

        /// <summary>Контекст действия в форме pluginCode пользователя idUser с комментарием.</summary>
        public static string GetXmlContext(string pluginCode, Guid idUser, string comment)
        {
            // HOST is always the current machine name.
            return GetXmlContext(new ACTION_LOGGER_XML_CONTEXT
            {
                PLUGIN = pluginCode,
                ID_USER = idUser,
                HOST = Environment.MachineName,
                COMMENT = comment
            });
        }

        /// <summary>XML контекста; null - null.</summary>
        public static string GetXmlContext(ACTION_LOGGER_XML_CONTEXT context)
        {
            if (context == null)
                return null;
            XmlDocument doc = new XmlDocument();
            XmlNode root = doc.AddNode("XML");
            root.AddNode("PLUGIN", context.PLUGIN);
            root.AddNode("ID_USER", context.ID_USER);
            root.AddNode("HOST", context.HOST);
            // COMMENT is left out when null, so ReadXmlContext can tell a null comment from an
            // empty one.
            if (context.COMMENT != null)
                root.AddNode("COMMENT", context.COMMENT);
            return doc.OuterXml;
        }

        /// <summary>Контекст из XML; пустая строка или не XML - null.</summary>
        public static ACTION_LOGGER_XML_CONTEXT ReadXmlContext(string xml)
        {
            if (string.IsNullOrEmpty(xml))
                return null;
            XmlDocument doc = new XmlDocument();
            // With no resolver, DTDs and external entities in the incoming text are not fetched.
            doc.XmlResolver = null;
            try
            {
                doc.LoadXml(xml);
            }
            catch (XmlException)
            {
                // Malformed text gives null instead of an exception, the same as empty input.
                return null;
            }
            XmlNode root = doc.DocumentElement;
            return new ACTION_LOGGER_XML_CONTEXT
            {
                PLUGIN = root.GetString("PLUGIN"),
                ID_USER = root.GetGuid("ID_USER"),
                HOST = root.GetString("HOST"),
                COMMENT = root.SelectSingleNode("COMMENT") == null ? null : root.GetString("COMMENT")
            };
        }

        /// <summary>Записывает действие пользователя в журнал программы.</summary>
        public void WriteAction(long idObject, Guid idObjectGlobal, string actionCode, string description, Guid idUser)
        {
            // Only logs; nothing is stored in the database here.
            Logger.Info("Действие {0} пользователя {1} (объект {2} {3}): {4}", actionCode, idUser, idObject, idObjectGlobal, description);
        }
    }
}
