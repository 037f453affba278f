/*
 * Provides a fixed-size dialog for creating, copying or editing one goods group, plus a
 * tree-selection form that adds type-ahead and F3 search. GoodsGroupForm needs InitForm before it
 * is shown: InitForm loads or builds the GOODS_GROUP into goods_group, and Object2Control fills
 * the controls, looking up the parent's name through the same GOODS_GROUP_BL. On OK,
 * Control2Object copies the controls back, ValidControl checks the name, and Save stores the group
 * and returns its ID, which EditItem then exposes. SelectCatalogWithFind moves the inherited tree
 * down to make room for a search box and walks the tree depth-first from the selected node,
 * wrapping to the top.
 */
using System;
using System.Collections.Generic;

using System.Linq;
using System.Windows.Forms;

using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.MetaData.Client;
using ralraRex.Controls.NewControls;
using ralraRex.Interfaces;
using ralraRex.CommonEx;

namespace ralraRex.Dictionary.Client
{
	/// <summary>
	/// Группа товаров
	/// </summary>
	public partial class GoodsGroupForm : BaseDialogForm
	{
		private Label labelName;
		private Label labelDescription;
		private Label labelNameTag;

		private Label labelParentTag;
		private Label labelParent;
		private System.ComponentModel.IContainer components;
		private ralraRexSelectEdit textParent;
		private Button buttonOK;
		private Button buttonCancel;
        private ralraRexTextEdit textName;
        private ralraRexTextEdit textDescription;
        /// <summary>
        /// Every load, list, save and tree query in the form goes through this one business-logic
        /// object.
        /// </summary>
        private GOODS_GROUP_BL bl = new GOODS_GROUP_BL();
        /// <summary>
        /// Null until InitForm runs; Object2Control, Control2Object, ValidControl and the parent
        /// picker all dereference it, so InitForm must be called before the form is shown.
        /// </summary>
        private GOODS_GROUP goods_group = null;
        private NumericUpDown textRatingReverse;
        private Label labelRatingReverse;
        private Label label1;
        private EEditMode mode;

		/// <summary>
		/// Конструктор
		/// </summary>
		public GoodsGroupForm()
		{
            InitializeComponent();
        }

        /// <summary>
        /// Инициализация формы
        /// </summary>
        /// <param name="itemId"></param>
        /// <param name="parentId"></param>
        /// <param name="editMode"></param>
        public void InitForm(long itemId, long parentId, EEditMode editMode)
        {
            this.mode = editMode;
            switch (mode)
            {
                //Редактирование (объект уже создан и есть ИД) 
                case EEditMode.emEdit:
                    this.goods_group = bl.Load(itemId);
                    break;
                // Копирование (объект уже создан и есть ИД)
                case EEditMode.emCopy:
                    this.goods_group = bl.Load(itemId);
                    // With the ID at 0, ValidControl treats the source group as a different group,
                    // so a copy still carrying the source's name fails with the duplicate error
                    // until it is renamed.
                    this.goods_group.ID_GOODS_GROUP = 0; //Обнуляем ИД
                    break;
                //ВСТАВКА (объект должен быть создан)
                case EEditMode.emInsert:
                // Any mode other than edit or copy starts a fresh object under the given parent,
                // and itemId is ignored.
                default:
                    this.goods_group = new GOODS_GROUP();
                    this.goods_group.ID_PARENT_GROUP = parentId;
                    break;
            }

            Object2Control();
        }

        /// <summary>
        /// Обрабатываемый объект
        /// </summary>
        public GOODS_GROUP EditItem
        {
            get { return this.goods_group; }
        }

        /// <summary>
        /// Объект в элементы управления формы
        /// </summary>
        protected void Object2Control()
        {
            this.textName.Value = this.goods_group.NAME;
            this.textDescription.Value = this.goods_group.COMMENT;
            // NumericUpDown throws when given a value outside its range (0 to the designer's
            // Maximum of 999999), so a stored rating outside that range fails here.
            this.textRatingReverse.Value = this.goods_group.RATING_REVERSE;

            //Загружаем родительскую группу
            this.textParent.ValueId = 0;
            this.textParent.Name = "";
            // When Load finds no group for ID_PARENT_GROUP, the picker keeps ValueId 0, the same
            // value the clear button uses for no parent.
            GOODS_GROUP parent = bl.Load(this.goods_group.ID_PARENT_GROUP);
            if (parent != null)
            {
                this.textParent.ValueId = parent.ID_GOODS_GROUP;
                this.textParent.Value = parent.NAME;
            }
        }

        /// <summary>
        /// Чтение из элементов управления формы
        /// </summary>
        protected void Control2Object()
        {
            this.goods_group.ID_PARENT_GROUP = this.textParent.ValueId;
            this.goods_group.NAME = this.textName.Value;
            this.goods_group.COMMENT = this.textDescription.Value;
            // The cast loses nothing because the control has no decimal places and its Maximum is
            // 999999.
            this.goods_group.RATING_REVERSE = (int)this.textRatingReverse.Value;
        }


		/// <summary>
		/// Проверка
		/// </summary>
		/// <returns></returns>
		private bool ValidControl()
		{
            //Проверка наименования
			if (textName.Value == null || textName.Value.Trim() == "")
			{
				// A name of only spaces counts as empty; focus returns to the name box so the user
				// can correct it.
				ShowError("Не заполнено поле \"Наименование\" !");
				ActiveControl = textName;
				return false;
			}

            //Поиск повторяющейся группы
            List<GOODS_GROUP> items = bl.List();
            // Compares against the name already copied into goods_group, so Control2Object must
            // run first, as ButtonOk_Click does. The match is exact and case-sensitive, and the
            // group's own record is skipped by ID. Example: editing group 7 named "Tea" passes,
            // while a copy (ID 0) still named "Tea" matches group 7 and fails.
            foreach (GOODS_GROUP item in items)
            {
                if ((item.ID_GOODS_GROUP != this.goods_group.ID_GOODS_GROUP) && (item.NAME == this.goods_group.NAME))
                {
                    ShowError("Такая группа уже существует !");
                    ActiveControl = textName;
                    return false;
                }
            }

			return true;
		}

        /// <summary>
        /// Вывод ошибки
        /// </summary>
		private void ShowError(string error)
		{
			MessageBox.Show(
				error,
				"Ошибка",
				MessageBoxButtons.OK,
				MessageBoxIcon.Error
				);
		}

		private void ButtonCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			Close();
		}

		private void ButtonOk_Click(object sender, EventArgs e)
		{
			// When CloseWithSelectedGroup returns true, the handler stops without reading the
			// controls or saving.
			if (CloseWithSelectedGroup()) return;
			Control2Object();
            if (!ValidControl()) { return; }

            // Save's return value is written back so EditItem carries the stored ID after the
            // dialog closes with OK.
            this.goods_group.ID_GOODS_GROUP = this.bl.Save(this.goods_group);

			this.DialogResult = DialogResult.OK;
			Close();
		}

        /// <summary>
        /// Кнопка выбора групп товаров, при выборе родительской группы
        /// </summary>
        private void SelectParent_SelectButtonClick(object sender, EventArgs e)
        {
            SelectCatalog selectGroup = new SelectCatalog();
            selectGroup.Text = "Группа товаров";
            // The current group's ID is passed with false to build the tree rows; a new or copied
            // group passes 0.
            System.Data.DataTable dataTable = bl.DataTableForTreeMove(false, this.goods_group.ID_GOODS_GROUP);

            //Сортируем наименование
            string sortString = dataTable.Columns[2].ColumnName;
            dataTable.DefaultView.Sort = string.Format("{0} ASC", sortString);
            dataTable = dataTable.DefaultView.ToTable();
            selectGroup.Initialize(dataTable);
            selectGroup.ShowDialog();
            // Cancelling, or confirming with no item chosen, leaves the current parent unchanged.
            if (selectGroup.DialogResult == DialogResult.OK && selectGroup.CatalogItem != null)
            {
                this.textParent.Value = selectGroup.CatalogItem.Name;
                this.textParent.ValueId = selectGroup.CatalogItem.Id;
            }
        }

        /// <summary>
        /// Кнопка очистка группы товаров, при выборе родительской группы
        /// </summary>
        private void SelectParent_CloseButtonClick(object sender, EventArgs e)
        {
            // Clearing sets ValueId to 0, which Control2Object then stores as the parent ID.
            this.textParent.Value = "";
            this.textParent.ValueId = 0;
        }


		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.labelName = new System.Windows.Forms.Label();
            this.labelDescription = new System.Windows.Forms.Label();
            this.labelNameTag = new System.Windows.Forms.Label();
            this.labelParentTag = new System.Windows.Forms.Label();
            this.labelParent = new System.Windows.Forms.Label();
            this.textParent = new ralraRex.Controls.NewControls.ralraRexSelectEdit(this.components);
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.textName = new ralraRex.Controls.NewControls.ralraRexTextEdit(this.components);
            this.textDescription = new ralraRex.Controls.NewControls.ralraRexTextEdit(this.components);
            this.textRatingReverse = new System.Windows.Forms.NumericUpDown();
            this.labelRatingReverse = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.textRatingReverse)).BeginInit();
            this.SuspendLayout();
            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(15, 18);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(98, 16);
            this.labelName.TabIndex = 5;
            this.labelName.Text = "Наименование:";
            // 
            // labelDescription
            // 
            this.labelDescription.Location = new System.Drawing.Point(15, 68);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(80, 16);
            this.labelDescription.TabIndex = 7;
            this.labelDescription.Text = "Примечание:";
            // 
            // labelNameTag
            // 
            this.labelNameTag.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelNameTag.ForeColor = System.Drawing.Color.Red;
            this.labelNameTag.Location = new System.Drawing.Point(475, 15);
            this.labelNameTag.Name = "labelNameTag";
            this.labelNameTag.Size = new System.Drawing.Size(16, 16);
            this.labelNameTag.TabIndex = 8;
            this.labelNameTag.Text = "*";
            // 
            // labelParentTag
            // 
            this.labelParentTag.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelParentTag.ForeColor = System.Drawing.Color.Red;
            this.labelParentTag.Location = new System.Drawing.Point(475, 40);
            this.labelParentTag.Name = "labelParentTag";
            this.labelParentTag.Size = new System.Drawing.Size(16, 16);
            this.labelParentTag.TabIndex = 9;
            this.labelParentTag.Text = "*";
            // 
            // labelParent
            // 
            this.labelParent.Location = new System.Drawing.Point(15, 43);
            this.labelParent.Name = "labelParent";
            this.labelParent.Size = new System.Drawing.Size(120, 16);
            this.labelParent.TabIndex = 6;
            this.labelParent.Text = "Родительская группа:";
            // 
            // textParent
            // 
            this.textParent.BackColor = System.Drawing.SystemColors.Window;
            this.textParent.CloseButtonShortcut = System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.MButton | System.Windows.Forms.Keys.Back | System.Windows.Forms.Keys.Space | System.Windows.Forms.Keys.Control;
            this.textParent.DataMember = "";
            this.textParent.DataMemberId = "";
            this.textParent.EnterMoveNextControl = true;
            this.textParent.Location = new System.Drawing.Point(145, 40);
            this.textParent.Name = "textParent";
            this.textParent.NumericOnly = false;
            this.textParent.ReadOnly = true;
            this.textParent.SelectButtonShortcut = System.Windows.Forms.Keys.Space | System.Windows.Forms.Keys.Control;
            this.textParent.Size = new System.Drawing.Size(330, 20);
            this.textParent.TabIndex = 3;
            this.textParent.Value = "";
            this.textParent.ValueId = ((long)(0));
            this.textParent.CloseButtonClick += new System.EventHandler(this.SelectParent_CloseButtonClick);
            this.textParent.SelectButtonClick += new System.EventHandler(this.SelectParent_SelectButtonClick);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(310, 177);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.ButtonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(400, 176);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Отмена";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // textName
            // 
            this.textName.BackColor = System.Drawing.SystemColors.Window;
            this.textName.DataMember = null;
            this.textName.EnterMoveNextControl = true;
            this.textName.Location = new System.Drawing.Point(145, 15);
            this.textName.Name = "textName";
            this.textName.NumericOnly = false;
            this.textName.Size = new System.Drawing.Size(330, 20);
            this.textName.TabIndex = 0;
            this.textName.Value = "";
            // 
            // textDescription
            // 
            this.textDescription.BackColor = System.Drawing.SystemColors.Window;
            this.textDescription.DataMember = null;
            this.textDescription.EnterMoveNextControl = true;
            this.textDescription.Location = new System.Drawing.Point(145, 65);
            this.textDescription.Multiline = true;
            this.textDescription.Name = "textDescription";
            this.textDescription.NumericOnly = false;
            this.textDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textDescription.Size = new System.Drawing.Size(330, 80);
            this.textDescription.TabIndex = 4;
            this.textDescription.Value = "";
            // 
            // textRatingReverse
            // 
            this.textRatingReverse.Location = new System.Drawing.Point(145, 151);
            this.textRatingReverse.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.textRatingReverse.Name = "textRatingReverse";
            this.textRatingReverse.Size = new System.Drawing.Size(330, 20);
            this.textRatingReverse.TabIndex = 10;
            this.textRatingReverse.Value = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            // 
            // labelRatingReverse
            // 
            this.labelRatingReverse.Location = new System.Drawing.Point(15, 155);
            this.labelRatingReverse.Name = "labelRatingReverse";
            this.labelRatingReverse.Size = new System.Drawing.Size(120, 16);
            this.labelRatingReverse.TabIndex = 11;
            this.labelRatingReverse.Text = "Рейтинг:";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.25F);
            this.label1.Location = new System.Drawing.Point(142, 172);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(120, 14);
            this.label1.TabIndex = 12;
            this.label1.Text = "(0 - высокий рейтинг)";
            // 
            // GoodsGroupForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(494, 206);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.labelRatingReverse);
            this.Controls.Add(this.textRatingReverse);
            this.Controls.Add(this.textDescription);
            this.Controls.Add(this.textName);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.textParent);
            this.Controls.Add(this.labelNameTag);
            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.labelParentTag);
            this.Controls.Add(this.labelParent);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximumSize = new System.Drawing.Size(510, 245);
            this.MinimumSize = new System.Drawing.Size(510, 245);
            this.Name = "GoodsGroupForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Группа товаров";
            ((System.ComponentModel.ISupportInitialize)(this.textRatingReverse)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				// The container owns the custom edit controls, which InitializeComponent created
				// with it.
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion
	}



}


namespace ralraRex.Dictionary.Client.Goods.GoodsGroup
{
    /// <summary>
    /// Форма выбора нужной группа товаров с поиском в дереве
    /// </summary>
    public class SelectCatalogWithFind : SelectCatalog
    {
        private System.ComponentModel.IContainer components;
        private TextBox textFind;

        public SelectCatalogWithFind()
        {
            InitializeComponent();
            // Moves the inherited tree down 25 pixels and shortens it by the same amount so its
            // bottom edge stays put; the find box fits above it, inset one pixel on each side.
            this.ucCatalogTree1.Top += 25;
            this.ucCatalogTree1.Height -= 25;
            this.textFind.Left = this.ucCatalogTree1.Left + 1;
            this.textFind.Width = this.ucCatalogTree1.Width - 2;

            this.textFind.TextChanged += new EventHandler(TextFind_TextChanged);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // F3 searches from the node after the selection; returning false reports the key as
            // unhandled and skips the base processing.
            if (keyData == Keys.F3)
            {
                this.Find(false);
                return false;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void TextFind_TextChanged(object sender, EventArgs e)
        {
            // Typing accepts the current node if it already matches, so the selection moves only
            // when the new text stops matching it.
            this.Find(true);
        }

        private void Find(bool includeCurrent)
        {
            if (this.ucCatalogTree1.TreeView.Nodes.Count <= 0) return;

            // Matching is a lowercase prefix test; an empty string is a prefix of every name, so
            // F3 with an empty box moves to the next node in order.
            string find = this.textFind.Text.ToLower();

            TreeNode startNode = this.ucCatalogTree1.TreeView.SelectedNode ?? this.ucCatalogTree1.TreeView.Nodes[0];

            if (includeCurrent && startNode.Text.ToLower().StartsWith(find))
            {
                this.ucCatalogTree1.TreeView.SelectedNode = startNode;
                this.ucCatalogTree1.TreeView.SelectedNode.EnsureVisible();
                return;
            }

            // Recursive depth-first search that runs directly on the calling thread despite its
            // delegate type. It takes a node collection and an index, checks only nodes after that
            // index, and tests each node before its children. A match changes SelectedNode, which
            // every level that called it detects in order to unwind.
            System.Threading.ParameterizedThreadStart fun = null; 
            fun = new System.Threading.ParameterizedThreadStart((obj) =>
            {
				object[] oa = (object[])obj;
				TreeNodeCollection nodes = (TreeNodeCollection)oa[0];
				int nodeIndex = (int)oa[1];
				
                int i = 0;
                foreach (TreeNode node in nodes)
                {
                    if (i++ > nodeIndex)
                    {
                        if (node.Text.ToLower().StartsWith(find))
                        {
                            this.ucCatalogTree1.TreeView.SelectedNode = node;
                            this.ucCatalogTree1.TreeView.SelectedNode.EnsureVisible();
                            break;
                        }
                        fun(new object[] { node.Nodes, -1 });

                        // If the selected node has been changed, for example, by clicking on another node,
                        // then stop processing immediately
                        if (this.ucCatalogTree1.TreeView.SelectedNode != startNode)
                        {
                            return;
                        }
                    }
                }
            });

            // node1 is the level to scan and node2 the child of it already covered. Example: roots
            // A and B, A with children A1 and A2, A1 selected: first A1's children, then A's
            // children after A1 (A2 and its subtree), then the roots after A (B), then the loop
            // ends at the TreeView.
            object node1 = startNode, node2 = null, parentNode;
			while (node1 != null)
            {
                // With node2 null the whole collection is scanned, which covers the start node's
                // descendants on the first pass.
                fun(new object[] { node1 == this.ucCatalogTree1.TreeView ? this.ucCatalogTree1.TreeView.Nodes : ((TreeNode)node1).Nodes, node2 == null ? -1 : ((TreeNode)node2).Index });

                // If the selected node has been changed, for example, by clicking on another node,
                // then stop processing immediately
                if (this.ucCatalogTree1.TreeView.SelectedNode != startNode)
                {
					return;
                }
				
				// The root level has been scanned, so every node after the start node has been
				// visited and the search wraps around to the top of the tree.
				if (node1 == this.ucCatalogTree1.TreeView)
				{
					break;
				}
				
                node2 = (TreeNode)node1;

                if (((TreeNode)node2).Parent == null)
                {
                    // Root nodes have no Parent, so the TreeView stands in for the top level, and
                    // the loop ends after scanning it.
                    parentNode = this.ucCatalogTree1.TreeView;
                }
                else
                {
                    parentNode = ((TreeNode)node2).Parent;
                }
				
				node1 = parentNode;
            }

            // Reached only when no node after the start matched; scans the whole tree again from
            // the first root.
            fun(new object[] {this.ucCatalogTree1.TreeView.Nodes, -1 });
        }

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.textFind = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // textFind
            // 
            this.textFind.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textFind.Location = new System.Drawing.Point(2, 3);
            this.textFind.Name = "textFind";
            this.textFind.Size = new System.Drawing.Size(342, 20);
            this.textFind.TabIndex = 7;
            // 
            // SelectCatalogWithFind
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(352, 384);
            this.Controls.Add(this.textFind);
            this.Name = "SelectCatalogWithFind";
            this.Controls.SetChildIndex(this.ucCatalogTree1, 0);
            this.Controls.SetChildIndex(this.textFind, 0);
            this.Controls.SetChildIndex(this.ucButtonsPanel, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion
    }
}
