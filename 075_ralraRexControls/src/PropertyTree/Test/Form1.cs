/*
 * Test form that shows a PropertyTree and a PropertyTreeView side by side and fills both when it
 * loads. The designer code leaves their data properties null. OnLoad then gives both controls the
 * same description object, and gives each its own list holding one ObjectA and one ObjectB.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using ralraRex.Controls.PropertyTree;

namespace ralraRex.Controls.PropertyTree.Test
{
	public class Form1 : System.Windows.Forms.Form
	{
		private PropertyTree propertyTree1;
        private PropertyTreeView propertyTreeView1;
        /// <summary>
        /// One description instance is shared by both controls.
        /// </summary>
        private TestDescription treeDescription = new TestDescription();
        private ObjectA dataObject = new ObjectA();		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;
  
		public Form1()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// The field starts as null and is only disposed if it was set.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.propertyTree1 = new ralraRex.Controls.PropertyTree.PropertyTree();
            this.propertyTreeView1 = new ralraRex.Controls.PropertyTree.PropertyTreeView();
            this.SuspendLayout();
            // 
            // propertyTree1
            // 
            this.propertyTree1.DataDescription = null;
            this.propertyTree1.DataSource = null;
            this.propertyTree1.Location = new System.Drawing.Point(0, 0);
            this.propertyTree1.Name = "propertyTree1";
            this.propertyTree1.Size = new System.Drawing.Size(224, 280);
            this.propertyTree1.TabIndex = 0;
            // 
            // propertyTreeView1
            // 
            this.propertyTreeView1.DataDescription = null;
            this.propertyTreeView1.DataSource = null;
            this.propertyTreeView1.ImageIndex = -1;
            this.propertyTreeView1.Location = new System.Drawing.Point(232, 0);
            this.propertyTreeView1.Name = "propertyTreeView1";
            this.propertyTreeView1.SelectedImageIndex = -1;
            this.propertyTreeView1.Size = new System.Drawing.Size(184, 280);
            this.propertyTreeView1.TabIndex = 1;
            // 
            // Form1
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(424, 309);
            this.Controls.Add(this.propertyTreeView1);
            this.Controls.Add(this.propertyTree1);
            this.Name = "Form1";
            this.Text = "Form1";
            this.ResumeLayout(false);

		}
		#endregion

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
            // The description is set before the data source, in the same order for both controls.
            propertyTree1.DataDescription = treeDescription;
            propertyTree1.DataSource = new ArrayList(new object[] { new ObjectA(), new ObjectB() });

            propertyTreeView1.DataDescription = treeDescription;
            // This is a separate list with new objects, so the two controls do not share items.
            propertyTreeView1.DataSource = new ArrayList(new object[] { new ObjectA(), new ObjectB() });
		}
	}
}
