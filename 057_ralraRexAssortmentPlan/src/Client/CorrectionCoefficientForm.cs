/*
 * Dialog that edits correction coefficients as a two-level tree: the root lists classifier types,
 * and each type node lists its classifiers. Each node's Tag holds an editor control. BeforeSelect
 * hides the editor being left, and AfterSelect docks the new one in the right panel. The form
 * listens to an editor's add, delete and move events only while that editor is shown, and mirrors
 * each event as a change to child tree nodes. Load builds the tree from business-logic records,
 * and Save walks the tree and flattens it back into records. Nodes are looked up by Name across
 * the whole tree, and a lookup that finds more than one match does nothing.
 */
namespace ralraRex.AssortmentPlan.Client
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using ralraRex.AssortmentPlan.BusinessObjects;
    using ralraRex.AssortmentPlan.Server;

    /// <summary>
    /// Окно редактирования поправочных коэффициентов
    /// </summary>
    public class CorrectionCoefficientForm : Form
    {
        private IContainer components = null;

        private TreeView treeView1;

        private Panel pTreeNode;

        private Panel pFooter;

        private Button bCancel;

        private Button bSave;

        private Button bOK;

        private Panel pTree;

        private ContextMenuStrip contextMenuStrip1;

        private ToolStripMenuItem AddToolStripMenuItem;

        private ToolStripMenuItem DelToolStripMenuItem;

        /// <summary>
        /// Business-logic object used for both loading and saving. One instance lives for the
        /// form's lifetime.
        /// </summary>
        private BASE_ASSORTMENT_PLAN_BL bl = new BASE_ASSORTMENT_PLAN_BL();

        /// <summary>
        /// Инициализирует новый экземпляр класса CorrectionCoefficientForm.
        /// </summary>
        public CorrectionCoefficientForm()
        {
            InitializeComponent();
            
            // The root node must exist before Load, because Load reads Nodes[0].Tag. Its Name
            // equals its text so that Find can locate it when root items raise events.
            CorrectionCoefficientControl<RootItem> c = new CorrectionCoefficientControl<RootItem>();
            TreeNode root = this.treeView1.Nodes.Add(c.Item.DisplayName);
            root.Name = c.Item.DisplayName;
            root.Tag = c;
        }

        /// <summary>
        /// Обработчик события формы Load
        /// </summary>
        /// <param name="sender">Объект-источник события</param>
        /// <param name="e">Аргументы события</param>
        private void CorrectionCoefficientForm_Load(object sender, EventArgs e)
        {
            // Records are applied in two passes, types first, so every type node exists before any
            // classifier is added under it.
            List<CORRECTION_COEFFICIENT> correctionCoefficients = this.bl.LoadCorrectionCoefficients();

            TreeNode node = this.treeView1.Nodes[0];
            CorrectionCoefficientControl<RootItem> root = (CorrectionCoefficientControl<RootItem>)node.Tag;

            foreach (CORRECTION_COEFFICIENT c in correctionCoefficients)
            {
                // A type that appears in several records is added only once. The lookup works only
                // while the type's Name equals the node name that OnNewItemAdded assigned.
                TreeNode[] n = this.treeView1.Nodes.Find(c.ClassifierType.Name, true);
                if (n.Length == 0)
                {
                    // Show and Hide wrap the add so the tree handlers are subscribed while the
                    // root editor can raise ItemAdded, which creates the child node.
                    this.ShowControl(root);
                    root.Item.Items.Add(c.ClassifierType);
                    this.HideControl(root);
                }
            }

            foreach (CORRECTION_COEFFICIENT c in correctionCoefficients)
            {
                TreeNode[] n = this.treeView1.Nodes.Find(c.ClassifierType.Name, true);
                // Records with classifier ID 0 stand for the type alone and were handled in the
                // first pass. A classifier is added only when exactly one node carries its type's
                // name.
                if (n.Length == 1 && c.Classifier.ID_CLASSIFIER != 0)
                {
                    CorrectionCoefficientControl<ClassifierTypeItem> t = (CorrectionCoefficientControl<ClassifierTypeItem>)n[0].Tag;
                    this.ShowControl(t);
                    t.Item.Items.Add(c.Classifier);
                    this.HideControl(t);
                }
            }

            this.ActiveControl = this.treeView1;
            // Selecting the root raises AfterSelect, which docks and shows the root editor.
            this.treeView1.SelectedNode = this.treeView1.Nodes[0];
        }

        /// <summary>
        /// Обработчик события treeView1 AfterSelect
        /// </summary>
        /// <param name="sender">Объект-источник события</param>
        /// <param name="e">Аргументы события</param>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (this.treeView1.SelectedNode.Tag != null && this.treeView1.SelectedNode.Tag is ICorrectionCoefficientControl)
            {
                // For a classifier editor, the current Classifier is replaced by the element at
                // its IndexOf position in the shared Collection, so the editor works on the list's
                // own instance.
                ICorrectionCoefficientControl c = (ICorrectionCoefficientControl)e.Node.Tag;
                if (c is ClassifierControl)
                {
                    IBindingList list = ((ClassifierControl)c).Collection;
                    ((ClassifierControl)c).Classifier = (Classifier)list[list.IndexOf(((ClassifierControl)c).Classifier)];
                }

                this.ShowControl(c);
            }
        }

        /// <summary>
        /// Управляет отображением элементов управления CorrectionCoefficientControl
        /// </summary>
        /// <param name="c">Отображаемый элемент управления</param>
        private void ShowControl(ICorrectionCoefficientControl c)
        {
            // Handlers are added on every show and removed in HideControl. Each show therefore
            // needs a matching hide, or events would reach the tree twice.
            c.ItemAdded += this.OnNewItemAdded;
            c.ItemDeleted += this.OnItemDeleted;
            c.ItemPositionChanged += this.OnItemPositionChanged;

            this.pTreeNode.SuspendLayout();
            c.Control.Dock = DockStyle.Fill;
            this.pTreeNode.Controls.Add(c.Control);
            c.RefreshData();
            this.pTreeNode.ResumeLayout();
        }

        /// <summary>
        /// Обработчик события редактируемого элемента пересекли границы уровня иерархии
        /// </summary>
        /// <param name="sender">Элемент вызвавший событие</param>
        /// <param name="e">Аргументы события</param>
        private void OnItemPositionChanged(ICorrectionCoefficientItem sender, ItemPostionChangedEventArgs e)
        {
            // Moves the tree child from OldIndex to NewIndex so node order keeps matching item
            // order, which the delete menu relies on. For example, OldIndex 3 and NewIndex 1 takes
            // the fourth node out and inserts it second, shifting the old second and third nodes
            // down by one.
            TreeNode[] n = this.treeView1.Nodes.Find(sender.DisplayName, true);
            if (n.Length == 1)
            {
                TreeNode node = n[0].Nodes[e.OldIndex];
                if (e.OldIndex > e.NewIndex)
                {
                    n[0].Nodes.RemoveAt(e.OldIndex);
                    n[0].Nodes.Insert(e.NewIndex, node);
                }
                else
                {
                    n[0].Nodes.RemoveAt(e.OldIndex);
                    n[0].Nodes.Insert(e.NewIndex, node);
                }
            }
        }

        /// <summary>
        /// Обработчик события удаления элемента
        /// </summary>
        /// <param name="sender">Элемент вызвавший событие</param>
        /// <param name="e">Аргументы события</param>
        private void OnItemDeleted(ICorrectionCoefficientItem sender, EventArgs e)
        {
            TreeNode[] n = this.treeView1.Nodes.Find(sender.DisplayName, true);

            TreeNode node = null;

            if (n.Length == 1)
            {
                // The deleted child is taken to be the first one whose text matches no remaining
                // item's ToString. For example, children A, B, C with items A, C left selects B.
                // If no items are left, the first child is taken.
                foreach (TreeNode z in n[0].Nodes)
                {
                    if (sender.Items.Count == 0)
                    {
                        node = z;
                        break;
                    }
                    else if (sender.Items.Count > 0)
                    {
                        bool found = false;
                        foreach (object o in sender.Items)
                        {
                            if (z.Text == o.ToString())
                            {
                                found = true;
                                break;
                            }
                        }

                        if (!found)
                        {
                            node = z;
                            break;
                        }
                    }
                }
            }

            if (node != null)
            {
                // The removed node's editor is unsubscribed and disposed, and Tag is cleared so
                // selection code never reaches the disposed control.
                if (node.Tag != null)
                {
                    ((ICorrectionCoefficientControl)node.Tag).ItemAdded -= this.OnNewItemAdded;
                    ((ICorrectionCoefficientControl)node.Tag).ItemDeleted -= this.OnItemDeleted;
                    ((ICorrectionCoefficientControl)node.Tag).ItemPositionChanged -= this.OnItemPositionChanged;
                    ((ICorrectionCoefficientControl)node.Tag).Control.Dispose();
                    node.Tag = null;
                }

                node.Remove();
            }
        }

        /// <summary>
        /// Обработчик события ItemAdded формы CorrectionCoefficientControl
        /// </summary>
        /// <param name="sender">Объект-источник события</param>
        /// <param name="e">Аргументы события</param>
        private void OnNewItemAdded(ICorrectionCoefficientItem sender, CorrectionItemAddEventArgs e)
        {
            TreeNode[] n = this.treeView1.Nodes.Find(sender.DisplayName, true);
            if (n.Length == 1)
            {
                object control = null;

                string newName = string.Empty;
                // The kind of the added object decides the new node's editor. A type gets its own
                // nested editor; a classifier gets a ClassifierControl that shares the sender's
                // item list. Any other object yields a node with an empty name and no Tag.
                if (e.Object is ClassifierType)
                {
                    CorrectionCoefficientControl<ClassifierTypeItem> c = new CorrectionCoefficientControl<ClassifierTypeItem>(e.Object);
                    control = c;
                    newName = c.Item.DisplayName;
                }

                if (e.Object is Classifier)
                {
                    control = new ClassifierControl(sender.Items, (Classifier)e.Object);
                    newName = e.Object.ToString();
                }

                TreeNode node = new TreeNode(newName);
                // Name is set equal to the text so later Find calls by display name reach this
                // node.
                node.Name = newName;
                node.Tag = control;

                n[0].Nodes.Add(node);
                this.treeView1.ExpandAll();
            }
        }

        /// <summary>
        /// Обработчик события замены контрола в правой части
        /// </summary>
        /// <param name="sender">Объект-источник события</param>
        /// <param name="e">Аргументы события</param>
        private void treeView1_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            // Runs before the selection moves, so the editor hidden here is the one being left.
            // AfterSelect then shows the new one.
            if (this.treeView1.SelectedNode != null && this.treeView1.SelectedNode.Tag != null
                && this.treeView1.SelectedNode.Tag is ICorrectionCoefficientControl)
            {
                ICorrectionCoefficientControl c = (ICorrectionCoefficientControl)this.treeView1.SelectedNode.Tag;
                this.HideControl(c);
            }
        }

        /// <summary>
        /// Скрывает элемент управления CorrectionCoefficientControl
        /// </summary>
        /// <param name="c">скрываемый элемент управления</param>
        private void HideControl(ICorrectionCoefficientControl c)
        {
            c.ItemAdded -= this.OnNewItemAdded;
            c.ItemDeleted -= this.OnItemDeleted;
            c.ItemPositionChanged -= this.OnItemPositionChanged;

            this.pTreeNode.SuspendLayout();
            // The control is only taken out of the panel, not disposed. It stays in the node's Tag
            // for the next time that node is selected.
            this.pTreeNode.Controls.Remove(c.Control);
            this.pTreeNode.ResumeLayout();
        }

        /// <summary>
        /// Обработчик события Click основе кнопки bSave
        /// </summary>
        /// <param name="sender">Объект-источник события</param>
        /// <param name="e">Аргументы события</param>
        private void bSave_Click(object sender, EventArgs e)
        {
            this.Save();
        }

        /// <summary>
        /// Сохраняет данные о Поправочных коэффициентах
        /// </summary>
        private void Save()
        {
            List<CORRECTION_COEFFICIENT> list = new List<CORRECTION_COEFFICIENT>();
            TreeNode root = this.treeView1.Nodes[0];
            // The list is filled by a pre-order walk, so all type-only records are added before
            // any classifier is attached to them.
            this.ProcessNode(root, list);
            this.bl.SaveCorrectionCoefficients(list);
        }

        /// <summary>
        /// Обработка узла дерева
        /// </summary>
        /// <param name="root">текущий узел</param>
        /// <param name="list">список объектов поправочных коэффициентов</param>
        private void ProcessNode(TreeNode root, List<CORRECTION_COEFFICIENT> list)
        {
            // The root adds one record per type. A type node then gives each of its classifiers a
            // record, reusing that type's record whose classifier ID is 0 if one exists. For
            // example, with type T and classifiers c1 and c2 (nonzero IDs), c1 fills T's type-only
            // record and c2 gets a new record for T.
            if (root.Tag != null && root.Tag is ICorrectionCoefficientControl)
            {
                if (root.Tag is CorrectionCoefficientControl<RootItem>)
                {
                    CorrectionCoefficientControl<RootItem> control = (CorrectionCoefficientControl<RootItem>)root.Tag;

                    foreach (ClassifierType ct in control.Item.Items)
                    {
                        CORRECTION_COEFFICIENT corr = new CORRECTION_COEFFICIENT();
                        corr.ClassifierType = ct;
                        list.Add(corr);
                    }
                }

                if (root.Tag is CorrectionCoefficientControl<ClassifierTypeItem>)
                {
                    CorrectionCoefficientControl<ClassifierTypeItem> control = (CorrectionCoefficientControl<ClassifierTypeItem>)root.Tag;
                    foreach (Classifier c in control.Item.Items)
                    {
                        ClassifierType ct = ((ClassifierType)control.Item.BaseItem);
                        CORRECTION_COEFFICIENT cor = null;
                        foreach (CORRECTION_COEFFICIENT item in list)
                        {
                            if (item.ClassifierType == ct && item.Classifier.ID_CLASSIFIER == 0)
                            {
                                cor = item;
                                break;
                            }
                        }

                        if (cor == null || cor.Classifier.ID_CLASSIFIER != 0)
                        {
                            cor = new CORRECTION_COEFFICIENT();
                            cor.ClassifierType = ct;
                            list.Add(cor);
                        }

                        cor.Classifier = c;
                    }
                }
            }

            foreach (TreeNode node in root.Nodes)
            {
                // Recursion covers every depth, though only the root and type editors produce
                // records.
                this.ProcessNode(node, list);
            }
        }

        /// <summary>
        /// Обработчик события нажатия кнопки OK
        /// </summary>
        /// <param name="sender">Объект-источник события</param>
        /// <param name="e">Аргументы события</param>
        private void bOK_Click(object sender, EventArgs e)
        {
            // Saving comes first. Setting DialogResult then closes a modal dialog; if Save throws,
            // the dialog stays open. Cancel closes without saving.
            this.Save();
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Обработчик события добавления нового узла дерева
        /// </summary>
        /// <param name="sender">Объект-источник события</param>
        /// <param name="e">Аргументы события</param>
        private void AddToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Adds through the selected node's editor. That editor is the one currently shown, so
            // its events already reach the tree.
            if (this.treeView1.SelectedNode != null && this.treeView1.SelectedNode.Tag is ICorrectionCoefficientControl)
            {
                ((ICorrectionCoefficientControl)this.treeView1.SelectedNode.Tag).AddNew();
            }
        }

        /// <summary>
        /// Обработчик события удаления узла дерева
        /// </summary>
        /// <param name="sender">Объект-источник события</param>
        /// <param name="e">Аргументы события</param>
        private void DelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.treeView1.SelectedNode != null && this.treeView1.SelectedNode.Parent != null 
                && this.treeView1.SelectedNode.Parent.Tag is ICorrectionCoefficientControl)
            {
                // The parent's editor is usually not the one shown, so the tree handlers are
                // attached only around Delete. The item is chosen by the selected node's index,
                // which stays valid because OnItemPositionChanged keeps node order equal to item
                // order.
                ICorrectionCoefficientControl c = (ICorrectionCoefficientControl)this.treeView1.SelectedNode.Parent.Tag;
                c.ItemAdded += this.OnNewItemAdded;
                c.ItemDeleted += this.OnItemDeleted;
                c.ItemPositionChanged += this.OnItemPositionChanged;
                ((ICorrectionCoefficientControl)this.treeView1.SelectedNode.Parent.Tag).Delete(this.treeView1.SelectedNode.Index);
                c.ItemAdded -= this.OnNewItemAdded;
                c.ItemDeleted -= this.OnItemDeleted;
                c.ItemPositionChanged -= this.OnItemPositionChanged;
            }
        }

        /// <summary>
        /// Освобождает используемые ресурсы
        /// </summary>
        /// <param name="disposing">true, если управляемые ресурсы должны быть освобождены</param>
        protected override void Dispose(bool disposing)
        {
            // The components container owns contextMenuStrip1, so disposing it releases the menu.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. pTreeNode is added first with Fill docking, so after pTree takes the
        /// left and pFooter the bottom, it gets the remaining space.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.treeView1 = new TreeView();
            this.pTreeNode = new Panel();
            this.pFooter = new Panel();
            this.bCancel = new Button();
            this.bSave = new Button();
            this.bOK = new Button();
            this.pTree = new Panel();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.AddToolStripMenuItem = new ToolStripMenuItem();
            this.DelToolStripMenuItem = new ToolStripMenuItem();
            this.pFooter.SuspendLayout();
            this.pTree.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeView1
            // 
            this.treeView1.ContextMenuStrip = this.contextMenuStrip1;
            this.treeView1.Dock = DockStyle.Fill;
            this.treeView1.Location = new Point(0, 0);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new Size(244, 340);
            this.treeView1.TabIndex = 0;
            this.treeView1.AfterSelect += new TreeViewEventHandler(this.treeView1_AfterSelect);
            this.treeView1.BeforeSelect += new TreeViewCancelEventHandler(this.treeView1_BeforeSelect);
            // 
            // pTreeNode
            // 
            this.pTreeNode.Dock = DockStyle.Fill;
            this.pTreeNode.Location = new Point(244, 0);
            this.pTreeNode.Name = "pTreeNode";
            this.pTreeNode.Size = new Size(425, 340);
            this.pTreeNode.TabIndex = 1;
            // 
            // pFooter
            // 
            this.pFooter.Controls.Add(this.bCancel);
            this.pFooter.Controls.Add(this.bSave);
            this.pFooter.Controls.Add(this.bOK);
            this.pFooter.Dock = DockStyle.Bottom;
            this.pFooter.Location = new Point(0, 340);
            this.pFooter.Name = "pFooter";
            this.pFooter.Size = new Size(669, 30);
            this.pFooter.TabIndex = 2;
            // 
            // bCancel
            // 
            this.bCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.bCancel.DialogResult = DialogResult.Cancel;
            this.bCancel.Location = new Point(591, 3);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new Size(75, 23);
            this.bCancel.TabIndex = 2;
            this.bCancel.Text = "Отмена";
            this.bCancel.UseVisualStyleBackColor = true;
            // 
            // bSave
            // 
            this.bSave.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.bSave.Location = new Point(429, 3);
            this.bSave.Name = "bSave";
            this.bSave.Size = new Size(75, 23);
            this.bSave.TabIndex = 1;
            this.bSave.Text = "Сохранить";
            this.bSave.UseVisualStyleBackColor = true;
            this.bSave.Click += new EventHandler(this.bSave_Click);
            // 
            // bOK
            // 
            this.bOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.bOK.Location = new Point(510, 3);
            this.bOK.Name = "bOK";
            this.bOK.Size = new Size(75, 23);
            this.bOK.TabIndex = 0;
            this.bOK.Text = "ОК";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new EventHandler(this.bOK_Click);
            // 
            // pTree
            // 
            this.pTree.Controls.Add(this.treeView1);
            this.pTree.Dock = DockStyle.Left;
            this.pTree.Location = new Point(0, 0);
            this.pTree.Name = "pTree";
            this.pTree.Size = new Size(244, 340);
            this.pTree.TabIndex = 0;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] { this.AddToolStripMenuItem, this.DelToolStripMenuItem });
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new Size(153, 70);
            // 
            // AddToolStripMenuItem
            // 
            this.AddToolStripMenuItem.Name = "AddToolStripMenuItem";
            this.AddToolStripMenuItem.Size = new Size(152, 22);
            this.AddToolStripMenuItem.Text = "Добавить";
            this.AddToolStripMenuItem.Click += new EventHandler(this.AddToolStripMenuItem_Click);
            // 
            // DelToolStripMenuItem
            // 
            this.DelToolStripMenuItem.Name = "DelToolStripMenuItem";
            this.DelToolStripMenuItem.Size = new Size(152, 22);
            this.DelToolStripMenuItem.Text = "Удалить";
            this.DelToolStripMenuItem.Click += new EventHandler(this.DelToolStripMenuItem_Click);
            // 
            // CorrectionCoefficientForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.bCancel;
            this.ClientSize = new Size(669, 370);
            this.Controls.Add(this.pTreeNode);
            this.Controls.Add(this.pTree);
            this.Controls.Add(this.pFooter);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CorrectionCoefficientForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Настройка поправочных коэффициентов";
            this.Load += new EventHandler(this.CorrectionCoefficientForm_Load);
            this.pFooter.ResumeLayout(false);
            this.pTree.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
