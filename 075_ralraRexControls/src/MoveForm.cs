/*
 * A modal dialog lets the user pick a destination folder from a tree. The caller fills the tree
 * through FolderTreeView, shows the dialog, and reads SelectedFolderId after a Yes result. The OK
 * and Cancel buttons close it with Yes or No, as do Ctrl+Enter and Escape through the base
 * window's key handling. OK will not close while no node is selected.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using ralraRex.Controls.NewControls;

namespace ralraRex.Controls
{
	/// <summary>
	/// Summary description for MoveForm.
	/// </summary>
	public class MoveForm : ralraRex.Controls.Windows.WindowBase
	{
		private ralraRex.Controls.NewControls.ralraRexButton btnYes;
		private ralraRex.Controls.NewControls.ralraRexButton btnNo;
		private ralraRex.Controls.NewControls.ralraRexLabel ralraRexLabel1;
		private ralraRex.Controls.NewControls.ralraRexTreeView treeFolders;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public MoveForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.btnYes = new ralraRex.Controls.NewControls.ralraRexButton(this.components);
            this.btnNo = new ralraRex.Controls.NewControls.ralraRexButton(this.components);
            this.ralraRexLabel1 = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
            this.treeFolders = new ralraRex.Controls.NewControls.ralraRexTreeView(this.components);
            this.SuspendLayout();
            // 
            // btnYes
            // 
            this.btnYes.Location = new System.Drawing.Point(51, 224);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new System.Drawing.Size(80, 23);
            this.btnYes.TabIndex = 2;
            this.btnYes.Text = "OK";
            this.btnYes.Click += new System.EventHandler(this.btnYes_Click);
            // 
            // btnNo
            // 
            this.btnNo.Location = new System.Drawing.Point(143, 224);
            this.btnNo.Name = "btnNo";
            this.btnNo.Size = new System.Drawing.Size(80, 23);
            this.btnNo.TabIndex = 3;
            this.btnNo.Text = "Отмена";
            this.btnNo.Click += new System.EventHandler(this.btnNo_Click);
            // 
            // ralraRexLabel1
            // 
            this.ralraRexLabel1.Location = new System.Drawing.Point(8, 8);
            this.ralraRexLabel1.Name = "ralraRexLabel1";
            this.ralraRexLabel1.Size = new System.Drawing.Size(204, 16);
            this.ralraRexLabel1.TabIndex = 0;
            this.ralraRexLabel1.Text = "Выберите каталог для перемещения:";
            // 
            // treeFolders
            // 
            this.treeFolders.DataSource = null;
            this.treeFolders.DisplayFieldName = "NAME";
            this.treeFolders.ImageIndex = -1;
            this.treeFolders.KeyFieldName = "ID_FOLDER";
            this.treeFolders.Location = new System.Drawing.Point(8, 32);
            this.treeFolders.Name = "treeFolders";
            this.treeFolders.ParentFieldName = "ID_PARENT_FOLDER";
            this.treeFolders.SelectedImageIndex = -1;
            this.treeFolders.Size = new System.Drawing.Size(256, 184);
            this.treeFolders.TabIndex = 1;
            // 
            // MoveForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(274, 255);
            this.Controls.Add(this.treeFolders);
            this.Controls.Add(this.ralraRexLabel1);
            this.Controls.Add(this.btnYes);
            this.Controls.Add(this.btnNo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MoveForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Перемещение документа";
            this.ResumeLayout(false);

		}
		#endregion

		public long SelectedFolderId
		{
			// Meaningful only after a Yes result, when a node was selected.
			get { return (long)this.treeFolders.KeyFieldValue; }
		}

		public ralraRexTreeView FolderTreeView
		{
			set 
			{
				// The data source is assigned first so that the nodes named by the source tree's
				// expanded list exist to be expanded.
				this.treeFolders.DataSource = value.DataSource;
				this.treeFolders.ExpandNodes(value.GetExpandedNodes());
			}
		}

		/// <summary>
		/// Copies a node, then its children under that copy, then its following siblings under the
		/// same parent. A null parent adds at the root, and a null node ends the recursion.
		/// </summary>
		private void AddTreeItem(TreeNode parent, TreeNode node)
		{
			if(node == null)
				return;
			
			TreeNode newNode = new TreeNode(node.Text);
			newNode.Tag = node.Tag;
			if(node.IsExpanded)
				newNode.Expand();
			if(parent==null)
				treeFolders.Nodes.Add(newNode);
			else
				parent.Nodes.Add(newNode);

			AddTreeItem(newNode, node.FirstNode);
			AddTreeItem(parent, node.NextNode);

		}

		public override void DoEnterActions()
		{
			// A null EventArgs is passed, and the handler never reads it.
			this.btnYes_Click((object)this,null);
		}

		public override void DoEscapeActions()
		{
			this.btnNo_Click((object)this,null);
		}

		private void btnYes_Click(object sender, System.EventArgs e)
		{
			if (this.treeFolders.SelectedNode == null)
			{
				MessageBox.Show("Выберите каталог для перемещения.", "F3 TAIL",
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// The caller must test for Yes, not OK.
			this.DialogResult = DialogResult.Yes;
			this.Close();
		}

		private void btnNo_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.No;
			this.Close();
		}
	}
}
