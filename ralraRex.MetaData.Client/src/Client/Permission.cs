using System;
using System.Data;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.MetaData.Client
{
    /// <summary>
    /// Право роли на действие плагина в каталоге (запись META_PERMISSION). Каталог "0" - право на
    /// весь плагин.
    /// </summary>
    [Serializable]
    public class Permission
    {
        public Permission()
        {
        }

        /// <summary>
        /// Копия права (редактор прав заводит новые права по образцу).
        /// </summary>
        public Permission(Permission source)
        {
            Id_permission = source.Id_permission;
            Id_plugin = source.Id_plugin;
            Id_catalog = source.Id_catalog;
            Id_role = source.Id_role;
            Id_action = source.Id_action;
            Value = source.Value;
        }

        public Permission(DataRow row)
        {
            Id_permission = row.GetString("ID_PERMISSION");
            Id_plugin = row.GetString("ID_PLUGIN");
            Id_catalog = row.GetString("ID_CATALOG");
            Id_role = row.GetString("ID_ROLE");
            Id_action = row.GetString("ID_ACTION");
            Value = row.GetInt("VALUE");
        }

        public string Id_permission { get; set; }

        public string Id_plugin { get; set; }

        public string Id_catalog { get; set; }

        public string Id_role { get; set; }

        public string Id_action { get; set; }

        /// <summary>Больше нуля - действие разрешено.</summary>
        public int Value { get; set; }

        /// <summary>
        /// Ключ права внутри плагина: роль, каталог и действие.
        /// </summary>
        public string KeyValue
        {
            get { return MakeKey(Id_role, Id_catalog, Id_action); }
        }

        public static string MakeKey(string idRole, string idCatalog, string idAction)
        {
            return string.Format("{0}|{1}|{2}", Norm(idRole), Norm(idCatalog), Norm(idAction));
        }

        private static string Norm(string id)
        {
            return (id ?? string.Empty).Trim().ToLowerInvariant();
        }

        /// <summary>
        /// Записывает поля права в узел node (строку ROW, в которой права плагина уходят на
        /// сохранение).
        /// </summary>
        public void ToXml(XmlNode node)
        {
            node.AddNode("ID_PLUGIN", Id_plugin);
            node.AddNode("ID_CATALOG", Id_catalog);
            node.AddNode("ID_ROLE", Id_role);
            node.AddNode("ID_ACTION", Id_action);
            node.AddNode("VALUE", Value);
        }

        public static Permission FromXml(XmlNode node)
        {
            Permission permission = new Permission();
            permission.Id_plugin = node.GetString("ID_PLUGIN");
            permission.Id_catalog = node.GetString("ID_CATALOG");
            permission.Id_role = node.GetString("ID_ROLE");
            permission.Id_action = node.GetString("ID_ACTION");
            permission.Value = node.GetInt("VALUE");
            return permission;
        }

        /// <summary>
        /// Право действует в каталоге catalogId: оно дано на этот каталог или на весь плагин.
        /// </summary>
        public bool Covers(string catalogId)
        {
            string own = Norm(Id_catalog);
            return own.Length == 0 || own == "0" || own == Norm(catalogId);
        }
    }
}
