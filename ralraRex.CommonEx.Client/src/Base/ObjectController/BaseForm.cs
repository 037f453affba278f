using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.CommonEx.Base.ObjectController
{
	/// <summary>
	/// The edit form of a controller's object. The derived form (also IBaseFormMethods) shows the
	/// object and takes the user's input; this form keeps the object, its row and edit mode, and
	/// has the bottom panel: previous and next row, save ("Применить"), OK (save and close) and
	/// cancel. The controller opens it, saves through it and releases the row when it closes.
	/// </summary>
	public class BaseForm : Form
	{
		protected BaseObjectController _controller;

		private IBusinessObject _editObject;
		private DataRowItem _item;
		private EEditMode _editMode;
		private bool _readOnly;
		private bool _locked;
		private bool _saved;
		private bool _navigationDisabled;

		protected Panel pBottom;
		protected Button bPrev;
		protected Button bNext;
		protected Button bSave;
		protected Button bOK;
		protected Button bCancel;

		public BaseForm()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			pBottom = new Panel();
			bPrev = new Button();
			bNext = new Button();
			bSave = new Button();
			bOK = new Button();
			bCancel = new Button();
			pBottom.SuspendLayout();
			SuspendLayout();

			bPrev.Location = new Point(3, 3);
			bPrev.Name = "bPrev";
			bPrev.Size = new Size(75, 23);
			bPrev.TabIndex = 0;
			bPrev.Text = "<< Назад";
			bPrev.Click += bPrev_Click;

			bNext.Location = new Point(84, 3);
			bNext.Name = "bNext";
			bNext.Size = new Size(75, 23);
			bNext.TabIndex = 1;
			bNext.Text = "Вперёд >>";
			bNext.Click += bNext_Click;

			bSave.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			bSave.Location = new Point(382, 3);
			bSave.Name = "bSave";
			bSave.Size = new Size(75, 23);
			bSave.TabIndex = 2;
			bSave.Text = "Применить";
			bSave.Click += delegate(object sender, EventArgs e) { bSave_Click(sender, e); };

			bOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			bOK.Location = new Point(463, 3);
			bOK.Name = "bOK";
			bOK.Size = new Size(75, 23);
			bOK.TabIndex = 3;
			bOK.Text = "OK";
			bOK.Click += delegate(object sender, EventArgs e) { bOK_Click(sender, e); };

			bCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			bCancel.Location = new Point(544, 3);
			bCancel.Name = "bCancel";
			bCancel.Size = new Size(75, 23);
			bCancel.TabIndex = 4;
			bCancel.Text = "Отмена";
			bCancel.Click += delegate(object sender, EventArgs e) { bCancel_Click(sender, e); };

			pBottom.Controls.Add(bPrev);
			pBottom.Controls.Add(bNext);
			pBottom.Controls.Add(bSave);
			pBottom.Controls.Add(bOK);
			pBottom.Controls.Add(bCancel);
			pBottom.Dock = DockStyle.Bottom;
			pBottom.Location = new Point(0, 330);
			pBottom.Name = "pBottom";
			pBottom.Size = new Size(622, 30);
			pBottom.TabIndex = 100;

			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(622, 360);
			Controls.Add(pBottom);
			KeyPreview = true;
			Name = "BaseForm";
			StartPosition = FormStartPosition.CenterScreen;
			pBottom.ResumeLayout(false);
			ResumeLayout(false);
		}

		/// <summary>
		/// The object the form edits.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IBusinessObject EditObject
		{
			get { return _editObject; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public EEditMode EditMode
		{
			get { return _editMode; }
		}

		/// <summary>
		/// The object's row in the list (null for a new object not yet saved).
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DataRowItem Item
		{
			get { return _item; }
		}

		/// <summary>
		/// Whether the user may change the object.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool CanModify
		{
			get { return !_readOnly; }
			set { _readOnly = !value; }
		}

		internal bool Locked
		{
			get { return _locked; }
		}

		internal bool WasSaved
		{
			get { return _saved; }
		}

		/// <summary>
		/// Puts the controller's object into the form and shows it.
		/// </summary>
		internal void Attach(BaseObjectController controller, IBusinessObject editObject, DataRowItem item, EEditMode editMode, bool readOnly, bool locked)
		{
			_controller = controller;
			_editObject = editObject;
			_item = item;
			_editMode = editMode;
			_readOnly = readOnly;
			_locked = locked;
			OnInit();
			ShowObject();
		}

		/// <summary>
		/// Called each time the form is given an object (opened, or moved to another row), before
		/// the object is shown.
		/// </summary>
		public virtual void OnInit()
		{
		}

		/// <summary>
		/// The object was saved: it is the row item now, edited in editMode.
		/// </summary>
		internal void Saved(DataRowItem item, EEditMode editMode, bool locked)
		{
			_item = item;
			_editMode = editMode;
			_locked = locked;
			_saved = true;
			UpdateButtons();
		}

		private void ShowObject()
		{
			IBaseFormMethods methods = this as IBaseFormMethods;
			if (methods != null)
			{
				methods.Object2Control(_editObject);
				Text = CanModify ? methods.DocumentType : methods.DocumentType + " (только просмотр)";
			}
			SetControlsState();
		}

		/// <summary>
		/// Makes the form's controls (and its buttons) editable or read-only as the object allows.
		/// </summary>
		protected void SetControlsState()
		{
			IBaseFormMethods methods = this as IBaseFormMethods;
			if (methods != null)
				methods.SetControlsState(CanModify);
			UpdateButtons();
		}

		private void UpdateButtons()
		{
			bool navigate = _controller != null && _controller.CanNavigate && !_navigationDisabled;
			bPrev.Visible = bNext.Visible = navigate;
			bPrev.Enabled = navigate && _controller.HasPrev;
			bNext.Enabled = navigate && _controller.HasNext;
			bSave.Enabled = CanModify;
		}

		/// <summary>
		/// Hides the previous and next buttons: the form shows one object only.
		/// </summary>
		protected void DisableNextPrevButtons()
		{
			_navigationDisabled = true;
			bPrev.Visible = bNext.Visible = false;
		}

		/// <summary>
		/// Saves the object through the controller; true when it was saved.
		/// </summary>
		protected virtual bool Save()
		{
			return _controller != null && _controller.SaveObject(this);
		}

		protected virtual void bSave_Click(object sender, EventArgs e)
		{
			Save();
		}

		/// <summary>
		/// Saves and closes; a read-only form just closes.
		/// </summary>
		protected virtual void bOK_Click(object sender, EventArgs e)
		{
			if (CanModify && !Save())
				return;
			DialogResult = DialogResult.OK;
			if (!Modal)
				Close();
		}

		protected virtual void bCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			if (!Modal)
				Close();
		}

		private void bPrev_Click(object sender, EventArgs e)
		{
			if (_controller != null)
				_controller.Navigate(this, false);
		}

		private void bNext_Click(object sender, EventArgs e)
		{
			if (_controller != null)
				_controller.Navigate(this, true);
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			if (!e.Cancel && _controller != null)
				_controller.OnFormClosing(this, e);
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			base.OnFormClosed(e);
			if (_controller != null)
				_controller.OnFormClosed(this);
		}
	}
}
