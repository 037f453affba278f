/*
 * Main designer window showing the metadata store as a tree. RefreshForm builds a new "Настройки"
 * root with child branches for plugins, table editors, user interfaces (plus local ones when the
 * local store is available), buttons and security. It then replaces the tree's contents and
 * reselects the previously selected node by its text. Most branches keep a helper object in the
 * node's Tag. Right-click, double-click and key handlers read that Tag as ITreeNode to show its
 * context menu, call DoubleClick, or run a menu item whose shortcut matches the key. Toolbar
 * buttons are dispatched by their Tag string, and form-level keys reach the same commands. Custom
 * drawing keeps the selection visible when the tree loses focus.
 */
using ralraRex.MetaData.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.Designer
{
    /// <summary>
    /// Форма дерева объектов
    /// </summary>
    public class MainTree : System.Windows.Forms.Form
    {
        private System.Windows.Forms.ImageList imageList1;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList imageList2;
        private System.Windows.Forms.ToolBar toolBar1;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.StatusBar statusBar1;
        private System.Windows.Forms.StatusBarPanel statusBarPanel1;
        private System.Windows.Forms.ToolBarButton tbRefresh;
        private System.Windows.Forms.ToolBarButton tbMetaTest;
        private System.Windows.Forms.ToolBarButton tbFind;
        /// <summary>
        /// Created on the first search and then kept, so F3 can continue the previous search on the
        /// same form instance.
        /// </summary>
        private MetaData.Client.FindNodeForm formFindNode = null;

        public MainTree()
        {
            InitializeComponent();
            // The tree is filled during construction, so MetaData.Client.AppManager must already
            // be usable when this form is created.
            RefreshForm();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainTree));
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Node0");
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.toolBar1 = new System.Windows.Forms.ToolBar();
            this.tbRefresh = new System.Windows.Forms.ToolBarButton();
            this.tbMetaTest = new System.Windows.Forms.ToolBarButton();
            this.tbFind = new System.Windows.Forms.ToolBarButton();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.statusBar1 = new System.Windows.Forms.StatusBar();
            this.statusBarPanel1 = new System.Windows.Forms.StatusBarPanel();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).BeginInit();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "folder_16x16.png");
            this.imageList1.Images.SetKeyName(1, "folder_open_16x16.png");
            this.imageList1.Images.SetKeyName(2, "user.bmp");
            this.imageList1.Images.SetKeyName(3, "role.bmp");
            this.imageList1.Images.SetKeyName(4, "close_octagon_16x16.png");
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "Обновить_16x16.png");
            this.imageList2.Images.SetKeyName(1, "filter_outline_16x16.png");
            this.imageList2.Images.SetKeyName(2, "binoculars_32x32.png");
            // 
            // toolBar1
            // 
            this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.tbRefresh,
            this.tbMetaTest,
            this.tbFind});
            this.toolBar1.DropDownArrows = true;
            this.toolBar1.ImageList = this.imageList2;
            this.toolBar1.Location = new System.Drawing.Point(0, 0);
            this.toolBar1.Name = "toolBar1";
            this.toolBar1.ShowToolTips = true;
            this.toolBar1.Size = new System.Drawing.Size(541, 28);
            this.toolBar1.TabIndex = 2;
            this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
            // 
            // tbRefresh
            // 
            this.tbRefresh.ImageIndex = 0;
            this.tbRefresh.Name = "tbRefresh";
            this.tbRefresh.Tag = "refresh";
            this.tbRefresh.ToolTipText = "Обновить";
            // 
            // tbMetaTest
            // 
            this.tbMetaTest.ImageIndex = 1;
            this.tbMetaTest.Name = "tbMetaTest";
            this.tbMetaTest.Tag = "test";
            this.tbMetaTest.ToolTipText = "Диагностика ошибок Ctrl+T";
            // 
            // tbFind
            // 
            this.tbFind.ImageIndex = 2;
            this.tbFind.Name = "tbFind";
            this.tbFind.Tag = "find";
            this.tbFind.ToolTipText = "Поиск по маске Ctrl+F, F3 продолжить поиск";
            // 
            // treeView1
            // 
            this.treeView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeView1.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.treeView1.HideSelection = false;
            this.treeView1.ImageIndex = 0;
            this.treeView1.ImageList = this.imageList1;
            this.treeView1.Location = new System.Drawing.Point(0, 28);
            this.treeView1.Name = "treeView1";
            treeNode1.Name = "";
            treeNode1.Text = "Node0";
            this.treeView1.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
        treeNode1});
            this.treeView1.SelectedImageIndex = 0;
            this.treeView1.Size = new System.Drawing.Size(541, 462);
            this.treeView1.TabIndex = 3;
            this.treeView1.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.treeView1_DrawNode);
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            this.treeView1.DoubleClick += new System.EventHandler(this.treeView1_DoubleClick);
            this.treeView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeView1_KeyDown);
            this.treeView1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeView1_MouseUp);
            // 
            // statusBar1
            // 
            this.statusBar1.Location = new System.Drawing.Point(0, 494);
            this.statusBar1.Name = "statusBar1";
            this.statusBar1.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.statusBarPanel1});
            this.statusBar1.ShowPanels = true;
            this.statusBar1.Size = new System.Drawing.Size(541, 21);
            this.statusBar1.SizingGrip = false;
            this.statusBar1.TabIndex = 4;
            this.statusBar1.Text = "statusBar1";
            // 
            // statusBarPanel1
            // 
            this.statusBarPanel1.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            this.statusBarPanel1.Name = "statusBarPanel1";
            this.statusBarPanel1.Text = "statusBarPanel1";
            this.statusBarPanel1.Width = 541;
            // 
            // MainTree
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(541, 515);
            this.Controls.Add(this.statusBar1);
            this.Controls.Add(this.treeView1);
            this.Controls.Add(this.toolBar1);
            this.KeyPreview = true;
            this.Name = "MainTree";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Настройки";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainTree_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Нажатия на дереве правой клавишей мыши
        /// </summary>
        private void treeView1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                TreeNode node = treeView1.GetNodeAt(e.X, e.Y);
                if (node == null)
                    return;
                // The node under the cursor is selected before its menu opens, so the menu
                // commands and the key handler act on that node.
                treeView1.SelectedNode = node;

                ITreeNode itreeNode = node.Tag as ITreeNode;
                if (itreeNode == null || itreeNode.ContextMenu == null)
                    return;
                // The menu is shown relative to the form, not the tree, so Y is shifted by the
                // toolbar height. For example, with a 28-pixel toolbar, a click at tree point (10,
                // 5) shows the menu at (10, 33).
                Point p = new Point(e.X, e.Y + toolBar1.Height);
                itreeNode.ContextMenu.Show(this, p);
            }
        }

        /// <summary>
        /// После выбора узла
        /// </summary>
        private void treeView1_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            TreeNode node = treeView1.SelectedNode;
        }

        /// <summary>
        /// Настройка параметров приложения
        /// </summary>
        private void menuMetaApp_Click(object sender, EventArgs e)
        {
            // Loads the application record by the current application's Id and falls back to a new
            // MetaApplication when none is found.
            MetaApplication itemApp = MetaData.Client.AppManager.MetaStoreBl.Load(MetaData.Client.AppManager.MetaApplication.Id, typeof(MetaApplication)) as MetaApplication;
            if (itemApp == null)
                itemApp = new MetaApplication();

            // Order matters: index 0 holds AppConfig and index 1 holds Calendar. After editing,
            // index 0 is read back into AppConfig.
            ArrayList ar = new ArrayList();
            ar.Add(itemApp.AppConfig);
            ar.Add(itemApp.Calendar);

            ListEditForm frm = new ListEditForm();
            frm.Initialize(new Type[] { typeof(MetaApplication), typeof(MetaData.MetaCalendar) }, ar);
            frm.Text = "Настройка параметров приложения";
            DialogResult dlg = frm.ShowDialog();
            // On cancel nothing is saved.
            if (dlg != DialogResult.OK) { return; }

            ar = frm.GetEditValue();
            itemApp.AppConfig = ar[0] as MetaAppConfig;
            MetaData.Client.AppManager.MetaStoreBl.Save(itemApp);
        }

        /// <summary>
        /// Обновить дерево объектов
        /// </summary>
        public void RefreshForm()
        {
            try
            {
                Text = string.Format("Файл: {0}", MetaData.Client.AppManager.MetaStoreBl.ConfigFile);
                // The object list is fetched once and shared by the plugin, table editor, user
                // interface and button branches; the local branch reads LocalStoreBl's own list.
                List<MetaTypedObject> items = MetaData.Client.AppManager.MetaStoreBl.MetaObjects();
                // Настройки конфигурации
                TreeNode treeNodeApp = new TreeNode("Настройки");
                System.Windows.Forms.MenuItem menuMetaApp = new System.Windows.Forms.MenuItem("Настройка приложения", new System.EventHandler(this.menuMetaApp_Click));
                System.Windows.Forms.ContextMenu contextMenuApp = new ContextMenu();
                contextMenuApp.MenuItems.Add(menuMetaApp);
                treeNodeApp.ContextMenu = contextMenuApp;

                // Подключаемы модули
                TreeNode treeNodePlugins = new TreeNode("Подключаемые модули");
                // Each branch follows the same steps: build a helper for the node, fill it from
                // items, then store it in Tag so the event handlers can find it.
                NodePlugins nodePlugins = new NodePlugins(this, treeNodePlugins);
                nodePlugins.Refresh(items);
                treeNodePlugins.Tag = nodePlugins;
                treeNodeApp.Nodes.Add(treeNodePlugins);

                // Таблицы редактирования
                TreeNode treeNodeTableEditors = new TreeNode("Таблицы редактирования");
                NodeTableEditors nodeTableEditors = new NodeTableEditors(this, treeNodeTableEditors);
                nodeTableEditors.Refresh(items);
                treeNodeTableEditors.Tag = nodeTableEditors;
                treeNodeApp.Nodes.Add(treeNodeTableEditors);

                // Интерфейсы пользователей
                TreeNode treeNodeUserUI = new TreeNode("Интерфейсы пользователей");
                NodeUserInterfaces nodeUserUI = new NodeUserInterfaces(this, treeNodeUserUI, MetaData.Client.AppManager.MetaStoreBl);
                nodeUserUI.Refresh(items);
                treeNodeUserUI.Tag = nodeUserUI;
                treeNodeApp.Nodes.Add(treeNodeUserUI);

                // Локальные Интерфейсы пользователей
                if (MetaData.Client.AppManager.LocalStoreBl.IsAvailable())
                {
                    TreeNode treeNodeUserUILocal = new TreeNode("Локальные интерфейсы пользователей");
                    NodeUserInterfaces nodeUserUILocal = new NodeUserInterfaces(this, treeNodeUserUILocal, MetaData.Client.AppManager.LocalStoreBl);
                    nodeUserUILocal.Refresh(MetaData.Client.AppManager.LocalStoreBl.MetaObjects());
                    treeNodeUserUILocal.Tag = nodeUserUILocal;
                    treeNodeApp.Nodes.Add(treeNodeUserUILocal);
                }

                // Кнопки и картинки
                TreeNode treeNodeButtons = new TreeNode("Описание кнопок и картинок");
                NodeButtons nodeButtons = new NodeButtons(this, treeNodeButtons);
                nodeButtons.Refresh(items);
                treeNodeButtons.Tag = nodeButtons;
                treeNodeApp.Nodes.Add(treeNodeButtons);

                // Безопасность
                NodeSecurity nodeSecurity = new NodeSecurity(this);
                // NodeSecurity builds and supplies its own TreeNode.
                treeNodeApp.Nodes.Add(nodeSecurity.TreeNode);


                // The selected node's text is remembered before Clear discards the old nodes. It
                // is then matched by text in the rebuilt tree, so with duplicate texts the first
                // match wins.
                TreeNode oldNode = treeView1.SelectedNode;
                string selectedTreeName = null;
                if (oldNode != null)
                    selectedTreeName = treeView1.SelectedNode.Text;

                treeView1.Nodes.Clear();
                treeView1.Nodes.Add(treeNodeApp);
                SelectTreeNode(treeView1.Nodes, selectedTreeName);
                treeNodeApp.Expand();
                // Counts objects from MetaStoreBl only, not tree nodes or local store objects.
                statusBarPanel1.Text = string.Format("Загружено объектов: {0}", items.Count);
            }
            catch (Exception exp)
            {
                // An exception thrown before Clear leaves the previous tree on screen; it is only
                // logged.
                Logger.Error(exp.ToString());
            }
        }

        /// <summary>
        /// Recursive depth-first pre-order search: a node is tested before its children. It selects
        /// the first node whose Text equals key and returns true at once.
        /// </summary>
        private bool SelectTreeNode(TreeNodeCollection nodes, string key)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Text == key)
                {
                    treeView1.SelectedNode = node;
                    return true;
                }
                else
                    if (SelectTreeNode(node.Nodes, key))
                    return true;

            }
            return false;
        }

        /// <summary>
        /// Сделать выбранную вкладку текущей
        /// </summary>
        private void treeView1_DoubleClick(object sender, EventArgs e)
        {
            TreeNode node = treeView1.SelectedNode;
            if (node == null)
                return;
            ITreeNode itreeNode = node.Tag as ITreeNode;
            if (itreeNode == null)
                return;
            // The action is entirely up to the node's ITreeNode.
            itreeNode.DoubleClick();
        }

        /// <summary>
        /// Обработать клавиатурную команду
        /// </summary>
        private void treeView1_KeyDown(object sender, KeyEventArgs e)
        {
            TreeNode node = treeView1.SelectedNode;
            if (node == null)
                return;
            ITreeNode itreeNode = node.Tag as ITreeNode;
            if (itreeNode == null || itreeNode.ContextMenu == null)
                return;

            // Проверка клавиатурных команд
            foreach (MenuItem menuitem in itreeNode.ContextMenu.MenuItems)
            {
                // KeyCode carries no modifier bits, while Shortcut values for combinations include
                // them, so only plain-key shortcuts such as Del or F2 can match. The loop does not
                // break, so every item with a matching shortcut is clicked.
                if (((int)e.KeyCode) == ((int)menuitem.Shortcut))
                {
                    menuitem.PerformClick();
                }
            }
        }

        /// <summary>
        /// Диагностика ошибок и протоколирование превращения структуры
        /// </summary>
        private void CommandTest()
        {
            // Shown modally; its result is ignored.
            MetaTest.AutoTestForm frm = new MetaTest.AutoTestForm();
            frm.ShowDialog();
            return;
        }

        /// <summary>
        /// Начать поиск
        /// </summary>
        private void CommandFindNode()
        {
            if (formFindNode == null)
                formFindNode = new MetaData.Client.FindNodeForm();
            // Re-initialized with the tree on each open, so the search runs over the current nodes
            // after a refresh.
            formFindNode.InitForm(treeView1);
            formFindNode.ShowDialog();
        }

        /// <summary>
        /// Найти следующий результат поиска
        /// </summary>
        private void CommandFindNext()
        {
            // Pressing F3 before any search opens the search dialog instead.
            if (formFindNode == null)
            {
                CommandFindNode();
                return;
            }
            formFindNode.FindNext();
        }


        /// <summary>
        /// Нажата кнопка тулбара
        /// </summary>
        private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            // The tags "refresh", "test" and "find" are set in InitializeComponent; any other tag
            // does nothing.
            string cmd = e.Button.Tag as string;
            if (cmd == "refresh")
            {
                RefreshForm();
                return;
            }
            if (cmd == "test")
            {
                CommandTest();
                return;
            }
            if (cmd == "find")
            {
                CommandFindNode();
                return;
            }
        }

        /// <summary>
        /// Обработать клавиатурную команду
        /// </summary>
        private void MainTree_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview lets the form see keys first. Because e.Handled is never set,
            // treeView1_KeyDown still receives the same key afterwards.
            if (e.Control && e.KeyCode == Keys.F)
            {
                CommandFindNode();
                return;
            }
            if (e.Control && e.KeyCode == Keys.T)
            {
                CommandTest();
                return;
            }
            // No modifier check here, so Shift+F3 or Ctrl+F3 also continue the search.
            if (e.KeyCode == Keys.F3)
            {
                CommandFindNext();
                return;
            }
        }

        /// <summary>
        /// Customizing code
        /// </summary>
        private void treeView1_DrawNode(object sender, System.Windows.Forms.DrawTreeNodeEventArgs e)
        {
            if (e.Node == null)
                return;
            //Логическое свойство e.State имеет значение TreeNodeStates.Selected, если 
            //узел выделен.
            //Свойство e.Node.TreeView.Focused указывает, 
            //имеет ли элемент управления представления дерева фокус.      
            Boolean selected = ((e.State & TreeNodeStates.Selected) == TreeNodeStates.Selected);
            Boolean noFocus = !e.Node.TreeView.Focused;
            // Only a node that is selected while the tree is unfocused is painted by hand, with
            // the system highlight colours; every other case falls back to default drawing.
            if (selected && noFocus)
            {
                // Если узел выделен, но элемент управлений не имеет фокуса, 
                // заполняем прямоугольник системным цветом.
                Font defFont = e.Node.NodeFont ?? e.Node.TreeView.Font;  //выбираем шрифт для рисования.
                e.Graphics.FillRectangle(System.Drawing.SystemBrushes.Highlight, e.Bounds);
                TextRenderer.DrawText(e.Graphics, e.Node.Text, defFont, e.Bounds, SystemColors.HighlightText, TextFormatFlags.Default);
                return;
            }
            // Используем для всех остальных состояний обычную прорисовку.
            e.DrawDefault = true;
        }

    }

}
