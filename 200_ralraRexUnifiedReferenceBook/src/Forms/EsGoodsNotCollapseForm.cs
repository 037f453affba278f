/*
 * Shows, as a tree of contract, ES entry and goods, the rows returned by ES_BL.EsGoodsNotCollapse,
 * optionally limited to a given set of ID_GOODS_GLOBAL values. Both constructors fill the tree at
 * once through RefreshForm, so ExistsNotCollapse is valid as soon as the form exists, and
 * ShowIfExists relies on that. F5 reloads the tree, and Escape or Enter closes the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using ralraRex.MetaData.Core;
using ralraRex.UnifiedReferenceBook.BusinessLogics;

namespace ralraRex.UnifiedReferenceBook.Forms
{
    public class EsGoodsNotCollapseForm : Form
    {
        private IContainer components;
        private TreeView treeView;
        private ImageList imageList;

        /// <summary>
        /// Builds the form, which queries and fills the tree in its constructor, and shows it
        /// modally only when at least one node was produced. Otherwise it returns OK without
        /// showing anything. The form is disposed in both cases.
        /// </summary>
        public static DialogResult ShowIfExists(IEnumerable<Guid> includeGoods)
        {
            using (EsGoodsNotCollapseForm form = new EsGoodsNotCollapseForm(includeGoods))
                if (form.ExistsNotCollapse)
                    return form.ShowDialog();
            
            return DialogResult.OK;
        }

        /// <summary>
        /// Goods filter used by both the data query and the row loop; an empty list means no
        /// filtering.
        /// </summary>
        private readonly List<Guid> _includeGoods = new List<Guid>();
        private readonly ES_BL _bl = ES_BL.Instance;
        
        /// <summary>
        /// Форма несворачиваемых товаров в договорах ЕС
        /// </summary>
        public EsGoodsNotCollapseForm()
        {
            InitializeComponent();
            RefreshForm();
        }

        /// <summary>
        /// Форма несворачиваемых товаров в договорах ЕС
        /// </summary>
        /// <param name="includeGoods">ID_GOODS_GLOBAL товаров, которые Должны включаться; пустой массив для рассмоторения всех</param>
        public EsGoodsNotCollapseForm(IEnumerable<Guid> includeGoods)
        {
            _includeGoods.AddRange(includeGoods);
            InitializeComponent();
            RefreshForm();
        }

        public bool ExistsNotCollapse
        {
            get { return treeView.Nodes.Count > 0; }
        }

        /// <summary>
        /// Rebuilds the tree from scratch. Each row is compared only with the previous one, so rows
        /// must arrive ordered by contract, then ES entry, then goods, or the same group appears as
        /// several nodes.
        /// </summary>
        public void RefreshForm()
        {
            DataRowCollection rows = _bl.EsGoodsNotCollapse(_includeGoods);
            
            // EndUpdate sits in finally, so the tree is redrawn even on the early return for an
            // empty result.
            treeView.BeginUpdate();
            
            try
            {
                treeView.Nodes.Clear();

                if (rows == null || rows.Count < 1)
                    return;

                // Fresh random GUIDs mean "no previous value", so the first row always opens a
                // contract node and an ES node.
                Guid idsContracts = Guid.NewGuid();
                Guid idsEs = Guid.NewGuid();

                Int64 idsGoods = 0;

                TreeNode node = null;
                
                foreach (DataRow row in rows)
                {
                    Guid idsG = Utils.GetGuid(row["ID_GOODS_GLOBAL"]);
                    
                    if (_includeGoods.Count > 0 && !_includeGoods.Contains(idsG))
                        continue;
                    
                    Guid idsC = Utils.GetGuid(row["ID_CONTRACTS_GLOBAL"]);
                    Guid idsE = Utils.GetGuid(row["ID_NEW_GLOBAL"]);
                    Int64 idG = Utils.GetLong(row["ID_GOODS"]);

                    if (idsC != idsContracts)
                    {
                        node = treeView.Nodes.Add(Utils.GetString(row["CONTRACTS_NAME"]));
                        node.ImageIndex = node.SelectedImageIndex = 0;
                        idsEs = Guid.NewGuid();
                        idsGoods = 0;
                    }

                    // Here node is a root contract node or an ES node. Stepping up from an ES node
                    // makes the new ES entry a sibling under the same contract.
                    if (idsE != idsEs && node != null)
                    {
                        if (node.Parent != null)
                            node = node.Parent;

                        node = node.Nodes.Add(Utils.GetString(row["ES_NAME"]));
                        node.ImageIndex = node.SelectedImageIndex = 0;
                        idsGoods = 0;
                    }

                    // Goods are leaves. node returns to the ES node so that later goods of the
                    // same entry become siblings.
                    if (idG != idsGoods && node != null)
                    {
                        node = node.Nodes.Add(Utils.GetString(row["GOODS_NAME"]));
                        node.ImageIndex = node.SelectedImageIndex = 0;
                        
                        if (node.Parent != null)
                            node = node.Parent;
                    }

                    idsContracts = idsC;
                    idsEs = idsE;
                    idsGoods = idG;
                }
            }
            finally
            {
                treeView.ExpandAll();
                treeView.EndUpdate();
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape || keyData == Keys.Return)
            {
                Close();
                return false;
            }
            
            if (keyData == Keys.F5)
            {
                RefreshForm();
                return false;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            
            base.Dispose(disposing);
        }
        
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EsGoodsNotCollapseForm));
            this.treeView = new System.Windows.Forms.TreeView();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // treeView
            // 
            this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView.ImageIndex = 0;
            this.treeView.ImageList = this.imageList;
            this.treeView.Location = new System.Drawing.Point(10, 10);
            this.treeView.Name = "treeView";
            this.treeView.SelectedImageIndex = 0;
            this.treeView.Size = new System.Drawing.Size(574, 355);
            this.treeView.TabIndex = 0;
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "FolderClose.ico");
            // 
            // EsGoodsNotCollapseForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(594, 375);
            this.Controls.Add(this.treeView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EsGoodsNotCollapseForm";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Несворачиваемые товары в договорах";
            this.ResumeLayout(false);

        }
    }
}
