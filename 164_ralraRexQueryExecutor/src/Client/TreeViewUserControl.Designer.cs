namespace ralraRex.QueryExecutor.Client
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;

	using ralraRex.QueryExecutor.Properties;

	public partial class TreeViewUserControl<T>
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolStrip tools;
		private System.Windows.Forms.ToolStripButton buttonAdd;
		private System.Windows.Forms.ToolStripButton buttonDelete;
		private System.Windows.Forms.ToolStripSeparator separatorDelete;
		private System.Windows.Forms.ToolStripButton buttonUp;
		private System.Windows.Forms.ToolStripButton buttonDown;
		private System.Windows.Forms.ToolStripSeparator separatorDown;
		private System.Windows.Forms.ToolStripButton buttonLeft;
		private System.Windows.Forms.ToolStripButton buttonRight;
		private System.Windows.Forms.Panel panelSearch;
		private System.Windows.Forms.TextBox textSearch;
		private System.Windows.Forms.TreeView tree;
		private System.Windows.Forms.ContextMenuStrip popup;
		private System.Windows.Forms.ToolStripMenuItem popupAdd;
		private System.Windows.Forms.ToolStripMenuItem popupDelete;
		private System.Windows.Forms.ToolStripSeparator popupSeparatorDelete;
		private System.Windows.Forms.ToolStripMenuItem popupUp;
		private System.Windows.Forms.ToolStripMenuItem popupDown;
		private System.Windows.Forms.ToolStripSeparator popupSeparatorDown;
		private System.Windows.Forms.ToolStripMenuItem popupLeft;
		private System.Windows.Forms.ToolStripMenuItem popupRight;
		private System.Windows.Forms.Timer timer;
		private ToolStripButton buttonSave;
		private ToolStripSeparator separatorSave;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			tools = new System.Windows.Forms.ToolStrip();
			buttonSave = new System.Windows.Forms.ToolStripButton();
			buttonAdd = new System.Windows.Forms.ToolStripButton();
			buttonDelete = new System.Windows.Forms.ToolStripButton();
			separatorDelete = new System.Windows.Forms.ToolStripSeparator();
			buttonUp = new System.Windows.Forms.ToolStripButton();
			buttonDown = new System.Windows.Forms.ToolStripButton();
			separatorDown = new System.Windows.Forms.ToolStripSeparator();
			buttonLeft = new System.Windows.Forms.ToolStripButton();
			buttonRight = new System.Windows.Forms.ToolStripButton();
			separatorSave = new System.Windows.Forms.ToolStripSeparator();
			panelSearch = new System.Windows.Forms.Panel();
			textSearch = new System.Windows.Forms.TextBox();
			tree = new System.Windows.Forms.TreeView();
			popup = new System.Windows.Forms.ContextMenuStrip(components);
			popupAdd = new System.Windows.Forms.ToolStripMenuItem();
			popupDelete = new System.Windows.Forms.ToolStripMenuItem();
			popupSeparatorDelete = new System.Windows.Forms.ToolStripSeparator();
			popupUp = new System.Windows.Forms.ToolStripMenuItem();
			popupDown = new System.Windows.Forms.ToolStripMenuItem();
			popupSeparatorDown = new System.Windows.Forms.ToolStripSeparator();
			popupLeft = new System.Windows.Forms.ToolStripMenuItem();
			popupRight = new System.Windows.Forms.ToolStripMenuItem();
			timer = new System.Windows.Forms.Timer(components);
			tools.SuspendLayout();
			panelSearch.SuspendLayout();
			popup.SuspendLayout();
			SuspendLayout();
			// 
			// tools
			// 
			tools.GripMargin = new System.Windows.Forms.Padding(0);
			tools.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			tools.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            buttonSave,
            separatorSave,
            buttonAdd,
            buttonDelete,
            separatorDelete,
            buttonUp,
            buttonDown,
            separatorDown,
            buttonLeft,
            buttonRight});
			tools.Location = new System.Drawing.Point(0, 0);
			tools.Name = "tools";
			tools.Padding = new System.Windows.Forms.Padding(0);
			tools.Size = new System.Drawing.Size(200, 25);
			tools.TabIndex = 0;
			// 
			// buttonSave
			// 
			buttonSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			buttonSave.Image = Resources.Save;
			buttonSave.ImageTransparentColor = System.Drawing.Color.Magenta;
			buttonSave.Name = "buttonSave";
			buttonSave.Size = new System.Drawing.Size(23, 22);
			buttonSave.Text = "Сохранить";
			buttonSave.Click += new EventHandler(ButtonSaveClick);
			// 
			// separatorSave
			// 
			separatorSave.Name = "separatorSave";
			separatorSave.Size = new System.Drawing.Size(6, 25);
			// 
			// buttonAdd
			// 
			buttonAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			buttonAdd.Image = Resources.Add;
			buttonAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
			buttonAdd.Name = "buttonAdd";
			buttonAdd.Size = new System.Drawing.Size(23, 22);
			buttonAdd.Text = "Добавить";
			buttonAdd.Click += new EventHandler(ButtonAddClick);
			// 
			// buttonDelete
			// 
			buttonDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			buttonDelete.Image = Resources.Delete;
			buttonDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
			buttonDelete.Name = "buttonDelete";
			buttonDelete.Size = new System.Drawing.Size(23, 22);
			buttonDelete.Text = "Удалить";
			buttonDelete.Click += new EventHandler(ButtonDeleteClick);
			// 
			// separatorDelete
			// 
			separatorDelete.Name = "separatorDelete";
			separatorDelete.Size = new System.Drawing.Size(6, 25);
			// 
			// buttonUp
			// 
			buttonUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			buttonUp.Image = Resources.ArrowToUp;
			buttonUp.ImageTransparentColor = System.Drawing.Color.Magenta;
			buttonUp.Name = "buttonUp";
			buttonUp.Size = new System.Drawing.Size(23, 22);
			buttonUp.Text = "Переместить вверх";
			buttonUp.ToolTipText = "Переместить вверх";
			buttonUp.Click += new EventHandler(ButtonUpClick);
			// 
			// buttonDown
			// 
			buttonDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			buttonDown.Image = Resources.ArrowToDown;
			buttonDown.ImageTransparentColor = System.Drawing.Color.Magenta;
			buttonDown.Name = "buttonDown";
			buttonDown.Size = new System.Drawing.Size(23, 22);
			buttonDown.Text = "Переместить вниз";
			buttonDown.Click += new EventHandler(ButtonDownClick);
			// 
			// separatorDown
			// 
			separatorDown.Name = "separatorDown";
			separatorDown.Size = new System.Drawing.Size(6, 25);
			// 
			// buttonLeft
			// 
			buttonLeft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			buttonLeft.Image = Resources.ArrowToLeft1;
			buttonLeft.ImageTransparentColor = System.Drawing.Color.Magenta;
			buttonLeft.Name = "buttonLeft";
			buttonLeft.Size = new System.Drawing.Size(23, 22);
			buttonLeft.Text = "На уровень вверх";
			buttonLeft.Click += new EventHandler(ButtonLeftClick);
			// 
			// buttonRight
			// 
			buttonRight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			buttonRight.Image = Resources.ArrowToRight;
			buttonRight.ImageTransparentColor = System.Drawing.Color.Magenta;
			buttonRight.Name = "buttonRight";
			buttonRight.Size = new System.Drawing.Size(23, 22);
			buttonRight.Text = "На уровень вниз";
			buttonRight.Click += new EventHandler(ButtonRightClick);
			// 
			// panelSearch
			// 
			panelSearch.Controls.Add(textSearch);
			panelSearch.Dock = System.Windows.Forms.DockStyle.Top;
			panelSearch.Location = new System.Drawing.Point(0, 25);
			panelSearch.Name = "panelSearch";
			panelSearch.Padding = new System.Windows.Forms.Padding(3);
			panelSearch.Size = new System.Drawing.Size(200, 27);
			panelSearch.TabIndex = 1;
			// 
			// textSearch
			// 
			textSearch.Dock = System.Windows.Forms.DockStyle.Fill;
			textSearch.Location = new System.Drawing.Point(3, 3);
			textSearch.Name = "textSearch";
			textSearch.Size = new System.Drawing.Size(194, 20);
			textSearch.TabIndex = 0;
			textSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(TextSearchKeyDown);
			// 
			// tree
			// 
			tree.BorderStyle = System.Windows.Forms.BorderStyle.None;
			tree.ContextMenuStrip = popup;
			tree.Dock = System.Windows.Forms.DockStyle.Fill;
			tree.HideSelection = false;
			tree.LabelEdit = true;
			tree.Location = new System.Drawing.Point(0, 52);
			tree.Name = "tree";
			tree.Size = new System.Drawing.Size(200, 248);
			tree.TabIndex = 2;
			// 
			// popup
			// 
			popup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            popupAdd,
            popupDelete,
            popupSeparatorDelete,
            popupUp,
            popupDown,
            popupSeparatorDown,
            popupLeft,
            popupRight});
			popup.Name = "popup";
			popup.Size = new System.Drawing.Size(174, 148);
			// 
			// popupAdd
			// 
			popupAdd.Image = Resources.Add;
			popupAdd.Name = "popupAdd";
			popupAdd.Size = new System.Drawing.Size(173, 22);
			popupAdd.Text = "Добавить";
			popupAdd.Click += new EventHandler(ButtonAddClick);
			// 
			// popupDelete
			// 
			popupDelete.Image = Resources.Delete;
			popupDelete.Name = "popupDelete";
			popupDelete.Size = new System.Drawing.Size(173, 22);
			popupDelete.Text = "Удалить";
			popupDelete.Click += new EventHandler(ButtonDeleteClick);
			// 
			// popupSeparatorDelete
			// 
			popupSeparatorDelete.Name = "popupSeparatorDelete";
			popupSeparatorDelete.Size = new System.Drawing.Size(170, 6);
			// 
			// popupUp
			// 
			popupUp.Image = Resources.ArrowToUp;
			popupUp.Name = "popupUp";
			popupUp.Size = new System.Drawing.Size(173, 22);
			popupUp.Text = "Переместить вверх";
			popupUp.Click += new EventHandler(ButtonUpClick);
			// 
			// popupDown
			// 
			popupDown.Image = Resources.ArrowToDown;
			popupDown.Name = "popupDown";
			popupDown.Size = new System.Drawing.Size(173, 22);
			popupDown.Text = "Переместить вниз";
			popupDown.Click += new EventHandler(ButtonDownClick);
			// 
			// popupSeparatorDown
			// 
			popupSeparatorDown.Name = "popupSeparatorDown";
			popupSeparatorDown.Size = new System.Drawing.Size(170, 6);
			// 
			// popupLeft
			// 
			popupLeft.Image = Resources.ArrowToLeft1;
			popupLeft.Name = "popupLeft";
			popupLeft.Size = new System.Drawing.Size(173, 22);
			popupLeft.Text = "На уровень вверх";
			popupLeft.Click += new EventHandler(ButtonLeftClick);
			// 
			// popupRight
			// 
			popupRight.Image = Resources.ArrowToRight;
			popupRight.Name = "popupRight";
			popupRight.Size = new System.Drawing.Size(173, 22);
			popupRight.Text = "На уровень вниз";
			popupRight.Click += new EventHandler(ButtonRightClick);
			// 
			// timer
			// 
			timer.Tick += new EventHandler(TimerTick);
			// 
			// TreeViewUserControl
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Controls.Add(tree);
			Controls.Add(panelSearch);
			Controls.Add(tools);
			Margin = new System.Windows.Forms.Padding(0);
			Name = "TreeViewUserControl";
			Size = new System.Drawing.Size(200, 300);
			tools.ResumeLayout(false);
			tools.PerformLayout();
			panelSearch.ResumeLayout(false);
			panelSearch.PerformLayout();
			popup.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
