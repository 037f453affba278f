/*
 * UserControl around a CheckedListBox that checks items on the first click and exposes the inner
 * list's items, check state and selection. ValueChanged is raised from the inner list's
 * SelectedValueChanged, while the SelectedValueChanged event attaches handlers to the inner list
 * directly. In both cases the sender is the inner list box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace ralraRex.Controls
{
	public class SmartCheckedListBox : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.CheckedListBox checkedListBox1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Raised with the inner list box as sender, not this control.
		/// </summary>
		public event EventHandler ValueChanged;

		public SmartCheckedListBox()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.checkedListBox1 = new System.Windows.Forms.CheckedListBox();
			this.SuspendLayout();
			// 
			// checkedListBox1
			// 
			this.checkedListBox1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.checkedListBox1.CheckOnClick = true;
			this.checkedListBox1.Location = new System.Drawing.Point(0, 0);
			this.checkedListBox1.Name = "checkedListBox1";
			this.checkedListBox1.Size = new System.Drawing.Size(240, 49);
			this.checkedListBox1.TabIndex = 0;
			this.checkedListBox1.SelectedValueChanged += new System.EventHandler(this.checkedListBox1_SelectedValueChanged);
			// 
			// SmartCheckedListBox
			// 
			this.Controls.Add(this.checkedListBox1);
			this.Name = "SmartCheckedListBox";
			this.Size = new System.Drawing.Size(248, 50);
			this.ResumeLayout(false);

		}
		#endregion

		public CheckedListBox.ObjectCollection Items
		{
			get
			{
				return checkedListBox1.Items;
			}
		}

		public bool GetItemChecked(int index)
		{
			return checkedListBox1.GetItemChecked(index);
		}

		
		public void SetItemChecked(int index, bool val)
		{
			checkedListBox1.SetItemChecked(index, val);
		}

		public CheckedListBox.CheckedItemCollection CheckedItems
		{
			get
			{
				return checkedListBox1.CheckedItems;
			}
		}

		public int SelectedIndex
		{
			get
			{
				return checkedListBox1.SelectedIndex;
			}
		}

		public CheckedListBox CheckedListBox
		{
			get
			{
				return checkedListBox1;
			}
		}

		public event EventHandler SelectedValueChanged
		{
			add
			{
				checkedListBox1.SelectedValueChanged += value;
			}
			remove
			{
				checkedListBox1.SelectedValueChanged -= value;
			}
		}

		/// <summary>
		/// Walks Items.Count, so an empty list checks nothing; each SetItemChecked call can raise
		/// the inner list's ItemCheck event.
		/// </summary>
		public void SetAllItemChecked(bool @checked)
		{
			for (int i = 0; i < Items.Count; i++)
			{
				SetItemChecked(i, @checked);
			}
		}

		private void checkedListBox1_SelectedValueChanged(object sender, EventArgs e)
		{
			// Skips raising the event when no handler is attached.
			if (ValueChanged != null)
			{
				ValueChanged(sender, e);
			}
		}
	}
}
