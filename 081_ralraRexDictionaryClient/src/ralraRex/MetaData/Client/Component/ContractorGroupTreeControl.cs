/*
 * Builds a WinForms tree of catalog groups from a DataTable and forwards user actions to the host.
 * Rows are sorted by their third column, turned into nodes keyed by Id, checked for ParentId
 * loops, and then attached under their parents. When FileName is set, the Ids of expanded nodes
 * are written to an XML file in the temp directory when the parent form closes, and Initialize
 * restores them through LoadTree. Selection changes, double-clicks, context-menu items and keys
 * are passed on through TreeNodeChanged, DoubleClick, AddAction, EditAction and DeleteAction. Id
 * and Children read the CatalogItem stored in each node's Tag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.IO;

using ralraRex.MetaData.Core;
using ralraRex.MetaData.TabOrder;
using ralraRex.MetaData.Extensions.UI;

namespace ralraRex.MetaData.Client.Component
{
    /// <summary>
    /// Контрол деревовидной структуры каталогов с использованием TreeView
    /// </summary>
    [ControlName("Дерево каталогов")]
    public class ContractorGroupTreeControl : UserControl
    {
        /// <summary>
        /// The only child control; every node lookup, selection and expansion in this class goes
        /// through it.
        /// </summary>
        [ControlName("Каталоги", false)]
        private TreeView treeView1;
        private IContainer components;
        private ContextMenuStrip contextMenuStripTree;
        private ToolStripMenuItem toolStripMenuAdd;
        private ToolStripMenuItem toolStripMenuEdit;
        private ImageList imageList1;
        private ToolStripSeparator tsmiSep;
        private ToolStripMenuItem tsmiExpandAll;
        private ToolStripMenuItem tsmiCollapseAll;
        private ToolStripMenuItem toolStripMenuDelete;

        /// <summary>
        /// Id last reported through TreeNodeChanged. It starts at long.MinValue so the first real
        /// selection counts as a change. Initialize resets it to 0, so selecting a node whose Id is
        /// 0 raises nothing.
        /// </summary>
        private long currentId = long.MinValue;

        /// <summary>
        /// These are public delegate fields rather than events, so a caller can assign or overwrite
        /// them directly. They are raised with this control as sender, from both the context menu
        /// and treeView1_KeyDown.
        /// </summary>
        public EventHandler AddAction;
        public EventHandler EditAction;
        public EventHandler DeleteAction;
        /// <summary>
        /// Hides UserControl.DoubleClick; it is raised from the tree's own double-click, so clicks
        /// on the control's blank margin do not fire it.
        /// </summary>
        public new event EventHandler DoubleClick;
        /// <summary>
        /// Raised from AfterSelect only when the selected Id differs from currentId, so reselecting
        /// the same catalog is not reported twice.
        /// </summary>
        public event TreeViewEventHandler TreeNodeChanged;

        /// <summary>
        /// Инициализация объекта, подписка на событие PreviewKeyDown
        /// </summary>
        public ContractorGroupTreeControl()
        {
            InitializeComponent();
            treeView1.PreviewKeyDown += OnTreeViewPreviewKeyDown;

            // Item1 says whether scaling applies and Item2 is the factor passed to ApplyScale;
            // only the tree is scaled, not the menu.
            var xx = AppManager.GetScaleFactor();
            if (xx.Item1)
                treeView1.ApplyScale(xx.Item2);
        }

        private void OnTreeViewPreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Casting the Keys value to char keeps its low 16 bits, which drops the modifier
            // flags; letter and digit key codes line up with their uppercase ASCII characters. Any
            // such press expands every branch, so nested nodes become visible before the tree
            // handles the key.
            if (char.IsLetterOrDigit((char)e.KeyData))
            {
                treeView1.ExpandAll();
            }
        }

        /// <summary>
        /// Контрол отображающий деревовидную структуру каталога с использованием TreeView
        /// </summary>
        public TreeView TreeView
        {
            get { return treeView1; }
        }

        /// <summary>
        /// Инициализация каталога
        /// </summary>
        /// <param name="table">Таблица со значениями каталогов</param>
        public void Initialize(DataTable table)
        {
            // Shorthand for the two-argument overload, passing true.
            Initialize(table, true);
        }

        /// <summary>
        /// Инициализация каталога
        /// </summary>
        /// <param name="table">Таблица со значениями каталогов</param>
        /// <param name="needExpand">Получить или установить значение, указывающее нужно ли раскрыть все каталоги</param>
        public void Initialize(DataTable table, bool needExpand)
        {
            // Repainting is suspended while the whole node set is rebuilt; Clear also removes the
            // designer's placeholder "Node0".
            treeView1.BeginUpdate();
            treeView1.Nodes.Clear();

            // The table must have at least three columns, and sorting uses the one at index 2.
            // ToTable copies the rows in sorted order, so siblings are added in that order; names
            // "B" and "A" under one parent appear as A, then B.
            string paramName = table.Columns[2].ColumnName; //3 выводит в сортированном порядке по имени
            table.DefaultView.Sort = String.Format("{0} ASC", paramName);
            table = table.DefaultView.ToTable();

            InsertNodes(table, treeView1.Nodes);
            // With no FileName every branch is expanded. Otherwise LoadTree expands only the saved
            // nodes, and it falls back to ExpandAll itself if loading fails.
            if (string.IsNullOrEmpty(FileName))
                treeView1.ExpandAll(); //раскрываем
            else
                LoadTree();


            // An empty table leaves no selection and leaves currentId unchanged. Otherwise the
            // first root is selected, which fires AfterSelect.
            if (treeView1.Nodes.Count > 0)
            {
                currentId = 0;
                treeView1.SelectedNode = treeView1.Nodes[0];
            }

            treeView1.EndUpdate();
        }

        /// <summary>
        /// Путсь к сохраняемому дереву
        /// </summary>
        private string SettingsFilePath
        {
            // The path is the application's temp directory plus FileName with ".xml" appended;
            // FileName "groups" becomes groups.xml there.
            get { return System.IO.Path.Combine(ralraRex.MetaData.Core.Utils.TempDir(),
                String.Format("{0}.xml", FileName)); }
        }

        /// <summary>
        /// Раскрывлет раннее сохраненные развернутые каталоги
        /// </summary>
        /// <returns>Флаг успешности загрузки. True - загрузка прошла успешно, False - загрузка не выполнена,
        /// вероятные причины: 1) Не указано имя файла загрузки XmlTree 2) исключения, например при парсинге xml дерева </returns>
        public bool LoadTree()
        {
            if (string.IsNullOrEmpty(FileName)) return false;

            XmlDocument xDoc = new XmlDocument();
            // With a null resolver, no external DTDs or entities are fetched while the file is
            // parsed.
            xDoc.XmlResolver = null;

            try
            {
                xDoc.Load(SettingsFilePath);

                // The file must have a root element named XML whose children each hold a node key.
                // If the root is missing, SelectSingleNode returns null and the exception handler
                // runs. Find matches TreeNode.Name, which InsertNodes sets to the Id string, so
                // saved Ids map back to the rebuilt nodes. A missing file or bad XML ends in
                // ExpandAll and false.
                foreach (XmlNode xNode in xDoc.SelectSingleNode("XML").ChildNodes)
                {
                    TreeNode[] arrNode = treeView1.Nodes.Find(xNode.InnerText, true);
                    if (arrNode.Length > 0)
                        foreach (TreeNode tn in arrNode)
                            tn.Expand();

                }
            }
            catch (Exception)
            {
                treeView1.ExpandAll();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Подготовка к созадющемуся xml
        /// </summary>
        /// <param name="tree">Текущий каталог</param>
        /// <param name="root">Текцщий xml документ</param>
        public void PreparingSaveXml(TreeNodeCollection tree, XmlNode root)
        {
            // Each expanded node's Id is written as a flat NODE element under root. The walk
            // descends only into expanded nodes, so expansion inside a collapsed branch is not
            // saved. A Tag that is not a CatalogItem throws InvalidCastException, which SaveTree
            // catches.
            foreach (TreeNode tn in tree)
            {
                if (tn.IsExpanded)
                {
                    Utils.AddNode(root, "NODE", ((CatalogItem)tn.Tag).Id);
                    if (tn.Nodes.Count > 0)
                    {
                        PreparingSaveXml(tn.Nodes, root);
                    }
                }
            }
        }

        /// <summary>
        /// Сохраняет текущее состояние развернутых каталогов
        /// </summary>
        /// <param name="tree">Каталог</param>
        /// <returns>Флаг успешности операции</returns>
        public bool SaveTree(TreeNodeCollection tree)
        {
            if (string.IsNullOrEmpty(FileName)) return false;

            XmlDocument xDoc = new XmlDocument();

            // Creates the XML root element that LoadTree looks for.
            XmlNode root = Utils.AddNode(xDoc, "XML");
            try
            {
                PreparingSaveXml(tree, root);

                xDoc.Save(SettingsFilePath);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Защита от петли
        /// </summary>
        private void TestCycle(int level, TreeNode curNode, ArrayList children, Hashtable allNodes)
        {
            // Walks up the ParentId chain from curNode, recording each visited Id in children.
            // level runs from 0 to 10, so at most eleven nodes are checked. The twelfth, a null
            // node, or a Tag that is not a CatalogItem only logs and stops.
            if (level++ > 10 || curNode == null || !(curNode.Tag is CatalogItem))
            {
                if (curNode == null)
                    Logger.Info("Ошибка при инициализации каталога");
                else 
                    Logger.Info(string.Format("Ошибка при инициализации каталога: {0}", curNode.Text));
                return;
            }
            CatalogItem currentNode = curNode.Tag as CatalogItem;
            children.Add(currentNode.Id);
            long parent = currentNode.ParentId;
            // Reaching ParentId 0 ends the walk normally. Reaching an Id already visited means a
            // loop, and the node that closes it gets ParentId 0. Example: 1→2 and 2→1. Starting at
            // 1 records [1], then moves to 2 and records [1,2]. Its parent 1 is already recorded,
            // so node 2 becomes a root with node 1 under it.
            if (parent == 0 || children.Contains(parent))
            {
                if (parent != 0)
                {
                    object obj = ((TreeNode)allNodes[parent]).Tag;
                    Logger.Error(string.Format("Meжду группой товаров с Id {0} и {1} существует цикличная ссылка", currentNode.Id, currentNode.ParentId));
                }
                currentNode.ParentId = 0;
                return;
            }
            // A parent Id that is not in the table stops the walk; InsertNodes then places that
            // node at the root.
            if (allNodes.ContainsKey(parent) && ((TreeNode) allNodes[parent]) != null)
            {
                TestCycle(level, (TreeNode)allNodes[parent], children, allNodes);
            }
        }

        /// <summary>
        /// Метод заносящий список строк, пришедших из базы в конец деревовидной структуры с учетом вложенности каталогов
        /// </summary>
        /// <param name="table">Список строк</param>
        /// <param name="rootCollection">Список корня каталогов</param>
        public void InsertNodes(DataTable table, TreeNodeCollection rootCollection)
        {
            // Maps each Id to its TreeNode. With duplicate Ids, the last node created for that Id
            // wins.
            Hashtable htNode = new Hashtable();
            ArrayList alCatItem = CatalogItem.LoadList(table);

            foreach (CatalogItem catItem in alCatItem)
            {
                // Image index 0 is folder.ico, shown normally, and 1 is folder_open.ico, shown
                // when selected.
                TreeNode tn = new TreeNode(catItem.Name, 0, 1);
                tn.Tag = catItem;
                htNode[catItem.Id] = tn;
            }

            // Loop checking must finish before linking, because TestCycle rewrites ParentId values
            // that the next pass reads. Each item starts with a fresh visited list.
            foreach (CatalogItem catItem in alCatItem)
            {
                var children = new ArrayList();
                TestCycle(0, (TreeNode)htNode[catItem.Id], children, htNode);
            }

            foreach (CatalogItem catItem in alCatItem)
            {
                TreeNode tn = (TreeNode)htNode[catItem.Id];
                // The Hashtable indexer returns null for a missing key, so an absent parent puts
                // the node at the root, as does a node that names itself as parent. Name is set to
                // the Id string so LoadTree's Find can locate it.
                TreeNode tnParent = (TreeNode)htNode[catItem.ParentId];
                tn.Name = catItem.Id.ToString();
                if (tnParent == null || catItem.Id == catItem.ParentId)
                    rootCollection.Add(tn);
                else
                    tnParent.Nodes.Add(tn);
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing ) {
                if (components != null) 
				{
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #endregion

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Node0");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContractorGroupTreeControl));
            this.contextMenuStripTree = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSep = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiExpandAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiCollapseAll = new System.Windows.Forms.ToolStripMenuItem();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuStripTree.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStripTree
            // 
            this.contextMenuStripTree.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuAdd,
            this.toolStripMenuEdit,
            this.toolStripMenuDelete,
            this.tsmiSep,
            this.tsmiExpandAll,
            this.tsmiCollapseAll});
            this.contextMenuStripTree.Name = "contextMenuStripTree";
            this.contextMenuStripTree.Size = new System.Drawing.Size(170, 142);
            // 
            // toolStripMenuAdd
            // 
            this.toolStripMenuAdd.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuAdd.Image")));
            this.toolStripMenuAdd.Name = "toolStripMenuAdd";
            this.toolStripMenuAdd.Size = new System.Drawing.Size(169, 22);
            this.toolStripMenuAdd.Text = "Добавить группу";
            this.toolStripMenuAdd.Click += new System.EventHandler(this.toolStripMenuAdd_Click);
            // 
            // toolStripMenuEdit
            // 
            this.toolStripMenuEdit.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuEdit.Image")));
            this.toolStripMenuEdit.Name = "toolStripMenuEdit";
            this.toolStripMenuEdit.Size = new System.Drawing.Size(169, 22);
            this.toolStripMenuEdit.Text = "Изменить группу";
            this.toolStripMenuEdit.Click += new System.EventHandler(this.toolStripMenuEdit_Click);
            // 
            // toolStripMenuDelete
            // 
            this.toolStripMenuDelete.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuDelete.Image")));
            this.toolStripMenuDelete.Name = "toolStripMenuDelete";
            this.toolStripMenuDelete.Size = new System.Drawing.Size(169, 22);
            this.toolStripMenuDelete.Text = "Удалить группу";
            this.toolStripMenuDelete.Click += new System.EventHandler(this.toolStripMenuDelete_Click);
            // 
            // tsmiSep
            // 
            this.tsmiSep.Name = "tsmiSep";
            this.tsmiSep.Size = new System.Drawing.Size(166, 6);
            // 
            // tsmiExpandAll
            // 
            this.tsmiExpandAll.Name = "tsmiExpandAll";
            this.tsmiExpandAll.Size = new System.Drawing.Size(169, 22);
            this.tsmiExpandAll.Text = "Развернуть";
            this.tsmiExpandAll.Click += new System.EventHandler(this.tsmiExpandAll_Click);
            // 
            // tsmiCollapseAll
            // 
            this.tsmiCollapseAll.Name = "tsmiCollapseAll";
            this.tsmiCollapseAll.Size = new System.Drawing.Size(169, 22);
            this.tsmiCollapseAll.Text = "Свернуть";
            this.tsmiCollapseAll.Click += new System.EventHandler(this.tsmiCollapseAll_Click);
            // 
            // treeView1
            // 
            this.treeView1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.treeView1.ContextMenuStrip = this.contextMenuStripTree;
            this.treeView1.HideSelection = false;
            this.treeView1.ImageIndex = 0;
            this.treeView1.ImageList = this.imageList1;
            this.treeView1.Location = new System.Drawing.Point(2, 0);
            this.treeView1.Name = "treeView1";
            treeNode1.Name = "";
            treeNode1.Text = "Node0";
            this.treeView1.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1});
            this.treeView1.SelectedImageIndex = 0;
            this.treeView1.Size = new System.Drawing.Size(208, 196);
            this.treeView1.TabIndex = 0;
            this.treeView1.DoubleClick += new System.EventHandler(this.treeView1_DoubleClick);
            this.treeView1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeView1_MouseUp);
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            this.treeView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeView1_KeyDown);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "folder.ico");
            this.imageList1.Images.SetKeyName(1, "folder_open.ico");
            // 
            // ContractorGroupTreeControl
            // 
            this.Controls.Add(this.treeView1);
            this.Name = "ContractorGroupTreeControl";
            this.Size = new System.Drawing.Size(232, 228);
            this.Load += new System.EventHandler(this.UCCatalogTree_Load);
            this.Resize += new System.EventHandler(this.UCCatalogTree_Resize);
            this.contextMenuStripTree.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Attached to the parent form's FormClosed event in UCCatalogTree_Load rather than to
        /// Leave, so expansion state is saved once, as the form closes.
        /// </summary>
        private void treeView1_Leave(object sender, FormClosedEventArgs e)
        {
            SaveTree(treeView1.Nodes);
        }

        private void UCCatalogTree_Resize(object sender, System.EventArgs e)
        {
            // Keeps equal margins on both sides. With the designer's Left of 2 and Top of 0, the
            // tree is 4 pixels narrower than the control and exactly as tall.
            treeView1.Width = this.Width - (treeView1.Left * 2);
            treeView1.Height = this.Height - (treeView1.Top * 2);
        }

        /// <summary>
        /// Идентификатор текущего каталога
        /// </summary>
        public long Id
        {
            get
            {
                // Returns 0 when nothing is selected or the selected node has no CatalogItem.
                // treeView1_KeyDown treats only Ids above 0 as real catalogs.
                var currentNode = treeView1.SelectedNode;
                if (currentNode == null)
                    return 0;
                return GetCatalogItemId(currentNode);
            }
        }

        private long GetCatalogItemId(TreeNode tn)
        {
            if (tn == null)
            {
                // Callers pass SelectedNode or child nodes, never null. Only this direct misuse
                // throws.
                throw new ArgumentNullException("tn");
            }
            CatalogItem catItem = tn.Tag as CatalogItem;
            if (catItem == null)
                return 0;
            return catItem.Id;
        }

        /// <summary>
        /// Массив дочерних узлров текущего каталога
        /// </summary>
        public long[] Children
        {
            get
            {
                // Returns null with no selection. Otherwise it returns only the direct children's
                // Ids, leaving out zeros, and an empty array for a leaf.
                TreeNode currentNode = treeView1.SelectedNode;
                if (currentNode == null)
                    return null;
                var children = new List<long>();
                foreach (TreeNode tn in currentNode.Nodes)
                {
                    var id = GetCatalogItemId(tn);
                    if (id != 0)
                        children.Add(id);
                }

                return children.ToArray();
            }
        }

        /// <summary>
        /// Делает активным каталог с указанным идентификатором
        /// </summary>
        /// <param name="id">Уникальный идентификатор каталога</param>
        /// <returns>Флаг успешности операции</returns>
        public bool SelectedNodeById(long id)
        {
            // Returns false and leaves the selection as it is when no node carries this Id.
            var tn = FindNodeById(id);
            if (tn != null)
            {
                treeView1.SelectedNode = tn;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Делает активным каталог с указанным наименованием
        /// </summary>
        /// <param name="name">Наименование каталога для поиска</param>
        public void SelectedNodeByName(string name)
        {
            TreeNode tn = FindNodeByName(name);
            if (tn != null)
                treeView1.SelectedNode = tn;
        }

        /// <summary>
        /// Находит каталог в дереве по уникальному идентификатору
        /// </summary>
        /// <param name="id">Исходный уникальный идентификатор для поиска</param>
        /// <returns>Каталог с указанным идентификатором</returns>
        public TreeNode FindNodeById(long id)
        {
            // Depth-first in pre-order: each root is checked, then its whole subtree, before the
            // next root. The first match wins, so duplicate Ids return the earliest one in display
            // order.
            foreach (TreeNode tn1 in treeView1.Nodes)
            {
                var node = tn1.Tag as CatalogItem;
                if (node != null && node.Id == id)
                {
                    return tn1;
                }
                TreeNode tn2 = FindNodeById(tn1, id);
                if (tn2 != null)
                {
                    var node1 = tn2.Tag as CatalogItem;
                    if (node1 != null && node1.Id == id)
                    {
                        return tn2;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Находит каталог в дереве по уникальному идентификатору
        /// </summary>
        /// <param name="id">Исходный уникальный идентификатор для поиска</param>
        /// <param name="parent">Каталог для поиска</param>
        /// <returns>Каталог с указанным идентификатором</returns>
        public TreeNode FindNodeById(TreeNode parent, long id)
        {
            // Only descendants of parent are searched, not parent itself.
            foreach (TreeNode tn1 in parent.Nodes)
            {
                var node = tn1.Tag as CatalogItem;
                if (node != null && node.Id == id)
                {
                    return tn1;
                }
                TreeNode tn2 = FindNodeById(tn1, id);
                if (tn2 != null)
                {
                    var node1 = tn2.Tag as CatalogItem;
                    if (node1 != null && node1.Id == id)
                    {
                        return tn2;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Находит каталог в дереве по его наименованию
        /// </summary>
        /// <param name="name">Исходное наименвание для поиска</param>
        /// <returns>Каталог с указанным наименованием</returns>
        public TreeNode FindNodeByName(string name)
        {
            // Names are compared with ordinal, case-sensitive equality, using the same depth-first
            // order as FindNodeById.
            foreach (TreeNode tn1 in treeView1.Nodes)
            {
                var node = tn1.Tag as CatalogItem;
                if (node != null && node.Name == name)
                {
                    return tn1;
                }
                TreeNode tn2 = FindNodeByName(tn1, name);
                if (tn2 != null)
                {
                    var node1 = tn2.Tag as CatalogItem;
                    if (node1 != null && node1.Name == name)
                    {
                        return tn2;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Находит каталог в дереве по его наименованию
        /// </summary>
        /// <param name="parent">Каталог для поиска</param>
        /// <param name="name">Исходное наименвание для поиска</param>
        /// <returns>Каталог с указанным наименованием</returns>
        public TreeNode FindNodeByName(TreeNode parent, string name)
        {
            // Only descendants of parent are searched; the first match in pre-order is returned.
            foreach (TreeNode tn1 in parent.Nodes)
            {
                var node = tn1.Tag as CatalogItem;
                if (node != null && node.Name == name)
                {
                    return tn1;
                }
                TreeNode tn2 = FindNodeByName(tn1, name);
                if (tn2 != null)
                {
                    var node1 = tn2.Tag as CatalogItem;
                    if (node1 != null && node1.Name == name)
                    {
                        return tn2;
                    }
                }
            }
            return null;
        }

        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // If no handler is attached, currentId is not updated either. A handler attached later
            // therefore sees the next selection as a change.
            if (TreeNodeChanged != null && currentId != Id)
            {
                currentId = Id;
                TreeNodeChanged(sender, e);
            }
        }

        /// <summary>
        /// Установка состояния контекстного меню
        /// </summary>
        /// <param name="canAdd">Флаг доступности добавления каталога</param>
        /// <param name="canEdit">Флаг доступности редактирования каталога</param>
        /// <param name="canDel">Флаг доступности удаления каталога</param>
        public void SetContextMenuState(bool canAdd, bool canEdit, bool canDel)
        {
            // Only the enabled flags change; the expand and collapse items are always available.
            // Disabled items still run through their keyboard shortcuts in treeView1_KeyDown.
            toolStripMenuAdd.Enabled = canAdd;
            toolStripMenuEdit.Enabled = canEdit;
            toolStripMenuDelete.Enabled = canDel;
        }

        private void treeView1_MouseUp(object sender, MouseEventArgs e)
        {
            // A right-click selects the node under the cursor, so menu actions that read Id act on
            // the clicked node. A click on empty space keeps the previous selection.
            if (e.Button == MouseButtons.Right)
            {
                TreeNode tn = treeView1.GetNodeAt(e.X, e.Y);
                if (tn != null)
                    treeView1.SelectedNode = tn;
            }
        }

        /// <summary>
        /// sender is this control. Its ParentForm must exist when Load runs, or the subscription
        /// throws.
        /// </summary>
        private void UCCatalogTree_Load(object sender, System.EventArgs e)
        {
            ((UserControl)sender).ParentForm.FormClosed += new FormClosedEventHandler(this.treeView1_Leave);
        }

        private void treeView1_DoubleClick(object sender, System.EventArgs e)
        {
            OnNewDoubleClick(e);
        }

        private void OnNewDoubleClick(EventArgs e)
        {
            // Raised with this control as sender instead of the inner TreeView.
            if (DoubleClick != null)
                DoubleClick(this, e);
        }

        private void toolStripMenuAdd_Click(object sender, System.EventArgs e)
        {
            OnAddAction(e);
        }

        private void OnAddAction(EventArgs e)
        {
            if (AddAction != null)
                AddAction(this, e);
        }

        private void toolStripMenuEdit_Click(object sender, System.EventArgs e)
        {
            OnEditAction(e);
        }

        private void OnEditAction(EventArgs e)
        {
            if (EditAction != null)
                EditAction(this, e);
        }

        private void toolStripMenuDelete_Click(object sender, System.EventArgs e)
        {
            OnDeleteAction(e);
        }

        private void OnDeleteAction(EventArgs e)
        {
            if (DeleteAction != null)
                DeleteAction(this, e);
        }

        private void treeView1_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyData includes modifiers, so only unmodified keys match; Shift+Delete, for
            // example, does nothing. Insert asks to add even with no selection, while Enter and
            // Space ask to edit only when a catalog with a positive Id is selected. Escape closes
            // the host form, which also triggers the SaveTree hook.
            switch (e.KeyData)
            {
                case Keys.Insert:
                    OnAddAction(e);
                    break;
                case Keys.Enter:
                case Keys.Space:
                    if (Id > 0)
                    {
                        OnEditAction(e);
                    }
                    break;
                case Keys.Escape:
                    ParentForm.Close();
                    break;
                case Keys.Delete:
                    OnDeleteAction(e);
                    break;
            }
        }

        private void tsmiExpandAll_Click(object sender, System.EventArgs e)
        {
            // With no selection the whole tree is expanded; otherwise only the selected node's
            // subtree is.
            var node = treeView1.SelectedNode;
            if (node == null)
            {
                treeView1.ExpandAll();
                return;
            }

            node.ExpandAll();
        }

        private void tsmiCollapseAll_Click(object sender, System.EventArgs e)
        {
            var node = treeView1.SelectedNode;
            // With no selection every node is collapsed; otherwise only the selected node is.
            if (node == null)
            {
                treeView1.CollapseAll();
                return;
            }

            node.Collapse();
        }

        /// <summary>
        /// Имя файла с сохраняемым деревом, если имя не указано то в таком случае дерево не сохарняется
        /// </summary>
        public string FileName;
    }
}
