/*
 * Shows a catalog tree beside a plugin form's grid. CatalogTreeParameters reads the component's
 * XML to get the node query and the grid parameter name. Initialize stores these settings, and
 * RefreshData fills the tree once from the query. Each selection sets the form's CatalogId and the
 * grid parameter, then reloads the grid, and EditParameters lets the XML be edited as raw text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Enums;
using ralraRex.MetaData.Server;

namespace ralraRex.MetaData.Client.Component
{
    /// <summary>
    /// Параметры дерева каталогов (XML параметров компонента: QUERY - запрос узлов с параметром
    /// @root, PARAM - параметр таблицы для выбранного каталога).
    /// </summary>
    public class CatalogTreeParameters
    {
        public string Query { get; set; }

        public string Parameter { get; set; }

        public static CatalogTreeParameters FromXml(string xml)
        {
            // Default parameter name, kept when the XML is empty or its PARAM is empty.
            CatalogTreeParameters result = new CatalogTreeParameters { Parameter = "@ID_FOLDER" };
            if (string.IsNullOrEmpty(xml))
                return result;
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            // Malformed XML is not caught here and throws XmlException to the caller.
            doc.LoadXml(xml);
            // Without QUERY the tree never loads, because RefreshData returns early.
            result.Query = doc.DocumentElement.GetString("QUERY");
            string parameter = doc.DocumentElement.GetString("PARAM");
            if (!string.IsNullOrEmpty(parameter))
                result.Parameter = parameter;
            return result;
        }
    }

    /// <summary>
    /// Дерево каталогов формы плагина: выбранный каталог становится каталогом формы (CatalogId) и
    /// параметром таблицы, таблица загружается заново.
    /// </summary>
    public class CatalogTree : IPluginComponent
    {
        protected CatalogTreeControl treeControl = new CatalogTreeControl();
        protected CatalogTreeParameters catalogParam = new CatalogTreeParameters();
        protected IPluginForm pluginForm;
        protected MetaComponent metaComponent;

        public Control Control
        {
            get { return treeControl; }
        }

        public MetaComponent MetaComponent
        {
            get { return metaComponent; }
        }

        public bool UseMinDate
        {
            get { return false; }
        }

        /// <summary>Ключ выбранного каталога; 0 - каталог не выбран.</summary>
        public long CatalogId
        {
            get
            {
                TreeNode node = treeControl.TreeView.SelectedNode;
                CatalogItem item = node == null ? null : node.Tag as CatalogItem;
                // 0 when nothing is selected or when the node carries no CatalogItem.
                return item == null ? 0 : item.Id;
            }
        }

        public virtual void Initialize(IPluginForm pluginForm, MetaComponent metaComponent)
        {
            this.pluginForm = pluginForm;
            this.metaComponent = metaComponent;
            // Without a component the defaults apply: no query and the parameter @ID_FOLDER.
            catalogParam = CatalogTreeParameters.FromXml(metaComponent == null ? null : metaComponent.MetaNetType.XmlParameter);
            treeControl.Dock = DockStyle.Left;
            treeControl.Width = 220;
            treeControl.TreeView.AfterSelect += OnAfterSelect;
        }

        /// <summary>Загружает дерево каталогов по запросу параметров.</summary>
        public virtual void RefreshData()
        {
            // Loads once: a tree that is already filled is not rebuilt, so later refreshes keep
            // the user's selection.
            if (string.IsNullOrEmpty(catalogParam.Query) || treeControl.TreeView.Nodes.Count > 0)
                return;
            List<MetaParameter> parameters = new List<MetaParameter>();
            // The query always gets @root as DBNull, and its first table goes whole to
            // treeControl.Initialize.
            parameters.Add(new MetaParameter { Name = "@root", Type = EDbType.Object, Value2 = DBNull.Value });
            DataSet ds = new DataService_BL().Execute(catalogParam.Query, parameters);
            if (ds != null && ds.Tables.Count > 0)
                treeControl.Initialize(ds.Tables[0], false);
        }

        private void OnAfterSelect(object sender, TreeViewEventArgs e)
        {
            CatalogItem item = e.Node == null ? null : e.Node.Tag as CatalogItem;
            PluginFormView view = pluginForm as PluginFormView;
            // Only CatalogItem nodes on a PluginFormView change anything.
            if (item == null || view == null)
                return;
            view.CatalogId = item.Id;
            GridController grid = view.Grid();
            if (grid == null)
                return;
            // For example, with PARAM absent, selecting catalog 15 sets @ID_FOLDER to 15 and
            // reloads the grid.
            grid.SetParameterValue(catalogParam.Parameter, item.Id);
            grid.RefreshData();
        }

        /// <summary>Правка параметров компонента (XML).</summary>
        public virtual void EditParameters(MetaComponent metaComponent)
        {
            using (Form form = new Form())
            {
                form.Text = "Параметры дерева каталогов";
                form.StartPosition = FormStartPosition.CenterParent;
                TextBox editor = new TextBox { Multiline = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Both, Text = metaComponent.MetaNetType.XmlParameter };
                Button ok = new Button { Text = "ОК", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                form.Controls.Add(editor);
                form.Controls.Add(ok);
                // Only OK writes the text back. The text is not checked as XML, and it takes
                // effect only when Initialize next reads it.
                if (form.ShowDialog() == DialogResult.OK)
                    metaComponent.MetaNetType.XmlParameter = editor.Text;
            }
        }
    }
}
