/*
 * Base form for a record or document card. A panel docked at the bottom holds Previous, Next,
 * Save, OK and Cancel buttons, and each click first raises ButtonClick with the button and its
 * EDialogButtons value. Saving is delegated to the CommandSave subscriber, and OK sets
 * DialogResult.OK only when that handler returns true. InitForm must be called with the owning
 * list and edit mode before Previous and Next can move. Moving first offers to save pending
 * changes, which subclasses report through HasChanges.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using ralraRex.Common;
using ralraRex.Controls;
using ralraRex.Interfaces;
using ralraRex.MetaData.Client;

namespace ralraRex.Controls.Windows
{
	/// <summary>
	/// Диалоговое окно (карточка документа/записи)
	/// </summary>
	public class DialogBase : WindowBase
	{
		/// <summary>
		/// Invoked by SaveCommand with this dialog; its bool result decides whether the save counts
		/// as done.
		/// </summary>
		public event CommandDelegate CommandSave;
		public delegate void ButtonClickEventHadler(object sender, ButtonClickEventArgs e);
		/// <summary>
		/// Raised before every button action, even when that action then stops early, so
		/// subscribers see the click whether or not a save or move follows.
		/// </summary>
		public event ButtonClickEventHadler ButtonClick;

		private Button buttonNext;
		private Button buttonPrev;
		private Button buttonCancel;
		private Button buttonOk;
		private Button buttonSave;
		/// <summary>
		/// Set only by InitForm; while it is null, Previous and Next do nothing beyond raising
		/// ButtonClick.
		/// </summary>
		private ralraRex.Interfaces.IDocumentsForm parentList;
		protected System.Windows.Forms.Panel panelButtons;
		/// <summary>
		/// Stored by InitForm; Previous and Next set it back to Edit after each move.
		/// </summary>
		private ralraRex.Interfaces.EEditMode editMode;
		/// <summary>
		/// Created inactive in InitializeComponent, so the button hints appear only after something
		/// sets Active to true.
		/// </summary>
		protected System.Windows.Forms.ToolTip toolTipMain;
		private System.ComponentModel.IContainer components;

		[Description("Режим")]
		[Browsable(false)]
		public ralraRex.Interfaces.EEditMode EditMode
		{
			get { return editMode; }
		}

    [Browsable(false)]
    public ralraRex.Interfaces.IDocumentsForm ParentList
    {
      get { return parentList; }
    }

    /// <summary>
    /// Virtual so subclasses can extend it; the base version stores both arguments and recomputes
    /// whether Previous and Next are enabled. It is run again after each Previous or Next move.
    /// </summary>
    public virtual void InitForm(ralraRex.Interfaces.IDocumentsForm pParentList, ralraRex.Interfaces.EEditMode pEditMode)
    {
      parentList = pParentList;
      editMode = pEditMode;
      // Both start disabled, so with no list, or when CurrentMasterId is 0, neither can be
      // pressed.
      buttonPrev.Enabled = false;
      buttonNext.Enabled = false;
      
      if (pParentList != null && pParentList.CurrentMasterId != 0)
      {
        // Example: on the first row Previous stays disabled, while Next is enabled unless that row
        // is also the last.
        buttonPrev.Enabled = !parentList.IsFirstMasterRow;
        buttonNext.Enabled = !parentList.IsLastMasterRow;
      }
    }

		/// <summary>
		/// Chains to the parameterless constructor so the controls exist before the form joins the
		/// container, which then disposes it with its other components.
		/// </summary>
		public DialogBase(System.ComponentModel.IContainer container) : this()
		{
			container.Add(this);
		}

		public DialogBase()
		{
			InitializeComponent();
		} 

		/// <summary> 
		/// Set visible buttons 
		/// </summary> 
		/// <param name="button">buttons for visible/unvisible - can combine  http://msdn.microsoft.com/library/en-us/dnanchor/html/anch_combinationflags.asp</param> 
		/// <param name="isVisible">visible</param>
		public void VisibleButton(EDialogButtons button, bool isVisible)
		{
			// Flags are tested in the order Prev, Next, Save, OK, and later ones can undo earlier
			// ones. Showing Prev also shows Save and Next, and showing Next also shows Save.
			// Hiding Next or Save also hides Prev and Next, and hiding OK hides Save, Next and
			// Prev. Example: VisibleButton(dbPrev | dbSave, false) hides Prev, then Save, Next and
			// Prev again. dbCancel is not tested.
			if ((button & EDialogButtons.dbPrev) == EDialogButtons.dbPrev)
			{
				if (isVisible)
				{
					buttonSave.Visible = true;
					buttonNext.Visible = true;
					buttonPrev.Visible = true;
				}
				else
				{
					buttonPrev.Visible = false;
				}
			}
			if ((button & EDialogButtons.dbNext) == EDialogButtons.dbNext)
			{
				if (isVisible)
				{
					buttonSave.Visible = true;
					buttonNext.Visible = true;
				}
				else
				{
					buttonNext.Visible = false;
					buttonPrev.Visible = false;
				}
			}
			if ((button & EDialogButtons.dbSave) == EDialogButtons.dbSave)
			{
				buttonSave.Visible = isVisible;
				if (!isVisible)
				{
					buttonNext.Visible = false;
					buttonPrev.Visible = false;
				}
			}
			if ((button & EDialogButtons.dbOK) == EDialogButtons.dbOK)
			{
				buttonOk.Visible = isVisible;
				if (!isVisible)
				{
					buttonSave.Visible = false;
					buttonNext.Visible = false;
					buttonPrev.Visible = false;
				}
			}
		}

		/// <summary> 
		/// Установка визиуальной последовательности перехода с кнопки на кнопку
		/// </summary> 
		/// <param name="button">кнопка</param>
		/// <param name="tabIndex">визуальный индекс перехода</param>
		public void SetButtonTabIndex(EDialogButtons button, int tabIndex)
		{
			// Matches whole values only, so a combined flag such as dbPrev | dbNext hits no case
			// and changes nothing; SetButtonTabStop behaves the same way.
			switch (button)
			{
				case EDialogButtons.dbPrev: { buttonPrev.TabIndex = tabIndex; break; };
				case EDialogButtons.dbNext: { buttonNext.TabIndex = tabIndex; break; };
				case EDialogButtons.dbSave: { buttonSave.TabIndex = tabIndex; break; };
				case EDialogButtons.dbCancel: { buttonCancel.TabIndex = tabIndex; break; };
				case EDialogButtons.dbOK: { buttonOk.TabIndex = tabIndex; break; };
			}
		}

		public void SetButtonTabStop(EDialogButtons button, bool tabStop)
		{
			switch (button)
			{
				case EDialogButtons.dbPrev: { buttonPrev.TabStop = tabStop; break; };
				case EDialogButtons.dbNext: { buttonNext.TabStop = tabStop; break; };
				case EDialogButtons.dbSave: { buttonSave.TabStop = tabStop; break; };
				case EDialogButtons.dbCancel: { buttonCancel.TabStop = tabStop; break; };
				case EDialogButtons.dbOK: { buttonOk.TabStop = tabStop; break; };
			}
		}
		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.buttonNext = new System.Windows.Forms.Button();
			this.buttonPrev = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonSave = new System.Windows.Forms.Button();
			this.panelButtons = new System.Windows.Forms.Panel();
			this.toolTipMain = new System.Windows.Forms.ToolTip(this.components);
			this.panelButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonNext
			// 
			this.buttonNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonNext.Location = new System.Drawing.Point(99, 6);
			this.buttonNext.Name = "buttonNext";
			this.buttonNext.Size = new System.Drawing.Size(84, 24);
			this.buttonNext.TabIndex = 4;
			this.buttonNext.Text = "Следующий";
			this.toolTipMain.SetToolTip(this.buttonNext, "Выбрать следующий элемент");
			this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
			// 
			// buttonPrev
			// 
			this.buttonPrev.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonPrev.Location = new System.Drawing.Point(9, 6);
			this.buttonPrev.Name = "buttonPrev";
			this.buttonPrev.Size = new System.Drawing.Size(84, 24);
			this.buttonPrev.TabIndex = 3;
			this.buttonPrev.Text = "Предыдущий";
			this.toolTipMain.SetToolTip(this.buttonPrev, "Выбрать предыдущий элемент");
			this.buttonPrev.Click += new System.EventHandler(this.buttonPrev_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(369, 6);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(84, 24);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Отмена";
			this.toolTipMain.SetToolTip(this.buttonCancel, "Отменить действие");
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonOk
			// 
			this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOk.Location = new System.Drawing.Point(279, 6);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(84, 24);
			this.buttonOk.TabIndex = 1;
			this.buttonOk.Text = "OK";
			this.toolTipMain.SetToolTip(this.buttonOk, "Подтвердить действие");
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// buttonSave
			// 
			this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonSave.Location = new System.Drawing.Point(189, 6);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Size = new System.Drawing.Size(84, 24);
			this.buttonSave.TabIndex = 0;
			this.buttonSave.Text = "Сохранить";
			this.toolTipMain.SetToolTip(this.buttonSave, "Сохранить текущие данные");
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// panelButtons
			// 
			this.panelButtons.Controls.Add(this.buttonOk);
			this.panelButtons.Controls.Add(this.buttonPrev);
			this.panelButtons.Controls.Add(this.buttonCancel);
			this.panelButtons.Controls.Add(this.buttonSave);
			this.panelButtons.Controls.Add(this.buttonNext);
			this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelButtons.Location = new System.Drawing.Point(0, 75);
			this.panelButtons.Name = "panelButtons";
			this.panelButtons.Size = new System.Drawing.Size(459, 36);
			this.panelButtons.TabIndex = 0;
			// 
			// toolTipMain
			// 
			this.toolTipMain.Active = false;
			// 
			// DialogBase
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(459, 111);
			this.Controls.Add(this.panelButtons);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(475, 150);
			this.Name = "DialogBase";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DialogBase_KeyDown);
			this.panelButtons.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Actions
		/// <summary>
		/// Returns false in the base, so CheckChangesAndSave never prompts unless a subclass
		/// overrides this.
		/// </summary>
		[DefaultValue(false)]
		[Browsable(false)]
		[Description("Были изменения?")]
		protected virtual bool HasChanges
		{
			get
			{
				return false;
			}
		}
		/// <summary>
		/// Returns whether the caller may move on. It is true with no changes, when the user
		/// answers No, or on Yes with a successful SaveCommand. It is false on Cancel or when the
		/// save fails.
		/// </summary>
		protected virtual bool CheckChangesAndSave()
		{
			if (!HasChanges)
				return true;
			DialogResult dr = MessageBox.Show("Сохранить изменения ?", this.Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
			if (dr == DialogResult.Cancel)
			{
				return false;
			}
			else if (dr == DialogResult.Yes)
			{
				bool result = SaveCommand();
				return result;
			}
			return true;
		}
		#endregion

		#region Events
		#region Buttons
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			OnClick(buttonCancel, EDialogButtons.dbCancel);
			Close();
		}

		private void buttonPrev_Click(object sender, System.EventArgs e)
		{
			OnClick(buttonPrev, EDialogButtons.dbPrev);
			if (ParentList == null)
				return;
			// The move happens only after pending changes were saved or discarded; a cancelled or
			// failed save keeps the current record.
			if (CheckChangesAndSave())
			{
				ParentList.PrevDocument();
				// Re-run so the enabled state of Previous and Next matches the new position; the
				// mode becomes Edit.
				InitForm(ParentList, ralraRex.Interfaces.EEditMode.Edit);
			}
		}

		private void buttonNext_Click(object sender, System.EventArgs e)
		{
			OnClick(buttonNext, EDialogButtons.dbNext);
			if (ParentList == null)
				return;
			if (CheckChangesAndSave())
			{
				ParentList.NextDocument();
				InitForm(ParentList, ralraRex.Interfaces.EEditMode.Edit);
			}
		}

		private void buttonSave_Click(object sender, System.EventArgs e)
		{
			OnClick(buttonSave, EDialogButtons.dbSave);
			// The result is ignored here: the dialog stays open whether or not the save succeeds.
			SaveCommand();
		}

    protected bool SaveCommand()
    {
      // With no subscriber nothing is saved, so OK keeps the dialog open and a Yes answer when
      // leaving a record stops the move.
      if (CommandSave == null)
      {
        return false;
      }
      bool result = CommandSave(this);
      return result;
    }

    private void buttonOk_Click(object sender, System.EventArgs e)
    {
      OnClick(buttonOk, EDialogButtons.dbOK);

      if (SaveCommand())
      {
        // Setting DialogResult on a modally shown form closes it; when the save fails the dialog
        // stays open with its data.
        DialogResult = DialogResult.OK;
      }
    }

		/// <summary>
		/// Escape closes without raising ButtonClick; Ctrl+Enter runs the full OK handler with null
		/// arguments, including its ButtonClick event and save.
		/// </summary>
		protected virtual void DialogBase_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
				Close();
			else if ((e.KeyCode == Keys.Return) && e.Control)
				buttonOk_Click(null, null);
		}

		private void OnClick(System.Windows.Forms.Button pButton, EDialogButtons pButtonType)
		{
			// Skipped when nobody has subscribed.
			if (ButtonClick != null)
				ButtonClick(this, new ButtonClickEventArgs(pButton, pButtonType));
		}
		#endregion
		#endregion

		protected void SetButtonOKFocus()
		{
			buttonOk.Focus();
		}
	}
}
