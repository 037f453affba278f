/*
 * Base user control for editing the record focused in a DevExpress grid view, driven by an
 * embedded navigation bar. Its Next, Previous, OK, Save, Cancel and Escape handlers call virtual
 * hooks (ValidateControls, SetBusinessObject, AddBusinessObject, CancelEdit, PrepareInsert,
 * SetFormControls) that subclasses override to move data between controls and the row object.
 * SetGridWithView must be called first, because the navigation and row-change handlers use the
 * view. Leaving the editor either shows the grid again and raises DoPreparePlugin, or closes the
 * parent form when the control sits on a form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using ralraRex.Interfaces;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;

namespace ralraRex.Controls
{
	public class ucEditControlBase : System.Windows.Forms.UserControl
	{
		protected ucRecordsNavigation recnav;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public event EventHandler DoPreparePlugin;
		public event EventHandler DoRefreshDetails;

		protected DevExpress.XtraGrid.GridControl grid;
		protected DevExpress.XtraGrid.Views.Grid.GridView view;

		protected bool isInsert;
		protected bool isMultiplied;
		protected bool recordChanged;

		protected bool isOnForm;
		// Признак продолжения редактирования после нажатия сохранить
		protected bool continueEdit;
		/// <summary>
		/// Validation result of the latest save, read by the OK handler to decide whether to leave
		/// the editor.
		/// </summary>
		private bool lastSaveValid;

		protected Control firstControl;

		public ucEditControlBase()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			if (!DesignMode)
			{
				this.recnav.NextClick += new EventHandler(recnav_NextClick);
				this.recnav.PreviousClick += new EventHandler(this.recnav_PreviousClick);
				this.recnav.OKClick += new EventHandler(recnav_OKClick);
				this.recnav.CancelClick += new EventHandler(recnav_CancelClick);
				this.recnav.HelpClick += new EventHandler(recnav_HelpClick);
				this.recnav.EscapeClick += new EventHandler(recnav_EscapeClick);
				this.recnav.SaveClick += new EventHandler(recnav_SaveClick);

				recordChanged = false;
			}
		}

		public void SetRowValue(object rowObject)
		{
			IList list = this.view.DataSource as IList;
			// Does nothing when the view is not bound to an IList or no row is selected.
			if (list == null) return;
			int[] selected = this.view.GetSelectedRows();
			if (selected == null || selected.Length == 0) return;
			// Converts the view's row handle into a position in the underlying list, since the two
			// can differ once the view is sorted or grouped.
			int idx = this.view.GetDataSourceRowIndex(selected[0]);
			list[idx] = rowObject;
		}

		public void AddRowValue(object rowObject)
		{
			IList list = this.view.DataSource as IList;
			if (list == null) return;
			// A null row object is ignored rather than added.
			if (rowObject != null)
				list.Add(rowObject);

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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.recnav = new ralraRex.Controls.ucRecordsNavigation();
			this.SuspendLayout();
			// 
			// recnav
			// 
			this.recnav.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
			this.recnav.Location = new System.Drawing.Point(24, 192);
			this.recnav.Name = "recnav";
			this.recnav.Size = new System.Drawing.Size(480, 24);
			this.recnav.TabIndex = 10;
			this.recnav.Load += new System.EventHandler(this.recnav_Load);
			// 
			// ucEditControlBase
			// 
			this.Controls.Add(this.recnav);
			this.Name = "ucEditControlBase";
			this.Size = new System.Drawing.Size(512, 224);
			this.ResumeLayout(false);

		}
		#endregion

		protected virtual void recnav_NextClick(object sender, EventArgs e)
		{
			// If the record is valid and changed, the user is asked to save: Cancel stays on the
			// record, Yes saves, No discards, and then the view moves on. With ContinueEdit set,
			// the handler returns without asking or moving. An invalid or unchanged record is
			// discarded and the view moves on.
			if (this.ValidateControls() && this.RecordIsChanged())
			{
				if (ContinueEdit)
                    return;

				DialogResult rv = MessageBox.Show("Сохранить изменения?", "F3 TAIL", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
				if (rv == DialogResult.Cancel) return;
				if (rv == DialogResult.Yes) this.SetBusinessObject();
				else this.CancelEdit();
				this.view.MoveNext();
			}
			else
			{
				this.CancelEdit();
				this.view.MoveNext();
			}

		}
		protected virtual void recnav_PreviousClick(object sender, EventArgs e)
		{
			// Same flow as Next, except that ContinueEdit is not checked here.
			if (this.ValidateControls() && this.RecordIsChanged())
			{
				DialogResult rv = MessageBox.Show("Сохранить изменения?", "F3 TAIL", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
				if (rv == DialogResult.Cancel) return;
				if (rv == DialogResult.Yes) this.SetBusinessObject();
				else this.CancelEdit();
				this.view.MovePrev();
			}
			else
			{
				this.CancelEdit();
				this.view.MovePrev();
			}
		}
		protected virtual void recnav_OKClick(object sender, EventArgs e)
		{
			// Save runs first and stores its validation result; the editor is left only when that
			// validation passed and ContinueEdit is false.
			this.recnav_SaveClick(this, null);
			if (!this.lastSaveValid || ContinueEdit)
				return;
			this.Exit();
		}
		
		protected virtual void recnav_CancelClick(object sender, EventArgs e)
		{
			this.recnav_EscapeClick(this, EventArgs.Empty);
		}

		protected virtual void recnav_HelpClick(object sender, EventArgs e)
		{
			MessageBox.Show("Справка недоступна", "F3 TAIL");
		}
		protected virtual void recnav_EscapeClick(object sender, EventArgs e)
		{
			this.CancelEdit();
			this.Exit();
		}
		private void Exit()
		{
			// DoPreparePlugin is raised directly, so a handler is expected to have been attached
			// through SetDoPreparePlugin before Exit runs.
			if (!this.isOnForm)
			{
				this.grid.Visible = true;
				this.DoPreparePlugin(this, null);
			}
			else
			{
				if (this.ParentForm != null)
					this.ParentForm.Close();
			}
		}



		public void SetGridWithView(GridControl grid, GridView view)
		{
			this.grid = grid;
			// Passing a null view detaches the focused-row handler from the current view.
			if (view == null && this.view != null )
				this.view.FocusedRowChanged -= new FocusedRowChangedEventHandler(view_FocusedRowChanged);
			this.view = view;
			if (this.view != null)
			{
				this.view.FocusedRowChanged += new FocusedRowChangedEventHandler(view_FocusedRowChanged);
				// Calls the handler once right away, with -1 as the previous row, so the controls
				// show the row that is already focused.
				this.view_FocusedRowChanged(this, new FocusedRowChangedEventArgs(-1, this.view.FocusedRowHandle));
			}
		}

		public void PrepareEdit()
		{
			// Loads the first selected row when editing an existing record; a selection must
			// exist.
			if (!this.IsInsert)
			    this.SetFormControls((DomainObject)this.view.GetRow(this.view.GetSelectedRows()[0]));
		}

		protected virtual void view_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
		{
			if (this.view == null) return;

			// Rows are loaded only when the view has rows and this control is visible.
			if (this.view.RowCount > 0 && this.Visible)
			{
				this.SetFormControls((DomainObject)this.view.GetRow(this.view.GetSelectedRows()[0]));
			}
		}

		protected virtual void SetFormControls(DomainObject domobj)
		{
			// Clears the manual change flag so that a freshly loaded record starts out unchanged.
			this.recordChanged = false;
		}

		protected virtual bool ValidateControls()
		{
			return true;
		}

		protected virtual void ClearFormControls()
		{

		}

		public bool IsInsert
		{
			set
			{
				this.isInsert = value;
				this.CheckIsInsert();
			}
			get
			{
				return this.isInsert;
			}
		}

		public bool IsMultiplied
		{
			set
			{
				this.isMultiplied = value;
			}
			get
			{
				return this.isMultiplied;
			}
		}
		private void CheckIsInsert()
		{
			// Insert mode hides record navigation and prepares the form for a new record; leaving
			// it shows navigation again.
			if (this.isInsert)
			{
				this.recnav.HideNavigation();
				this.PrepareInsert();
			}
			else
			{
				this.recnav.ShowNavigation();
			}
		}


		protected virtual void SetBusinessObject()
		{
			this.view.RefreshData();
		}

		protected virtual void AddBusinessObject()
		{
			this.view.RefreshData();
		}

		protected virtual void PrepareInsert()
		{

		}


		public bool IsOnForm
		{
			set
			{
				this.isOnForm = value;
			}
			get
			{
		        return isOnForm;
			}
		}

		// Установка обработчика для вызова плагина (если обработчик уже установлен, то другая инициализация излишня!
		public void SetDoPreparePlugin(EventHandler eh)
		{
			if (this.DoPreparePlugin == null)
				this.DoPreparePlugin += new System.EventHandler(eh.Invoke);
		}


		// Установка обработчика перечтения данных в БД для хранимых списков (если обработчик уже установлен, то другая инициализация излишня!
		public void SetDoRefreshDetails(EventHandler eh)
		{
			if (this.DoRefreshDetails == null)
				this.DoRefreshDetails += new System.EventHandler(eh.Invoke);
		}

        protected void RefreshDetails()
        {
            // The event is raised only when a handler has been attached.
            if (this.DoRefreshDetails != null)
                this.DoRefreshDetails(this, EventArgs.Empty);
        }

		public Control FirstControl
		{
			get
			{
				return firstControl;
			}
		}

		private void recnav_SaveClick(object sender, System.EventArgs e)
		{
			// Validation runs before the save.
			bool valid = this.ValidateControls();
			this.lastSaveValid = valid;
			// An unchanged record is not saved, even when it passes validation.
			if (valid && this.RecordIsChanged())
			{
				// Existing records are updated through SetBusinessObject, and new ones are added
				// through AddBusinessObject.
				if (!this.isInsert)
				{
					this.SetBusinessObject();
				}
				else
				{
					this.AddBusinessObject();
				}
			}
			else
			{
				// In insert mode, a save that was skipped because the record was invalid or
				// unchanged calls PrepareInsert again.
				if (this.isInsert)
					this.PrepareInsert();
			}
		}

		// Ручная установка признака изменения содержимого управляющих визуальных элементов
		public void SetRecordChanged()
		{
			this.recordChanged = true;
		}

		protected virtual bool IsRecordChanged
		{
			get
			{
				// The base control reports no edits; subclasses override this to detect changes in
				// their controls.
				return false;
			}
		}

		private bool RecordIsChanged()
		{
			// A record counts as changed if SetRecordChanged was called or the subclass reports
			// changes.
			return this.recordChanged || this.IsRecordChanged;
		}

		protected virtual void CancelEdit()
		{
		}

		private void recnav_Load(object sender, System.EventArgs e)
		{
		}

		// Продолжать ли редактирование после нажатия сохранить
		public bool ContinueEdit
		{
			set
			{
				this.continueEdit = value;
			}
			get
			{
				return this.continueEdit;
			}
		}
	}
}
