/*
 * A dialog with two grids: goods in the upper grid and candidate codes in the lower one. The goods
 * list is filtered by store, the two check boxes and the name box. Reloading goods always reloads
 * codes for the current goods row, and moving through the goods grid reloads codes again. Bind and
 * unbind write through the business object, then patch the current goods row in place and refresh
 * the host form. Keys from both grids end up in GoodsItems_KeyUp.
 */
using System;
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Dictionary.Client {
	public partial class EgkBindingForm : Form {
		#region Fields
		/// <summary>
		/// egkBindingBl lists goods and performs bind/unbind; egkPatternBl lists the candidate
		/// codes.
		/// </summary>
		EGK_BINDING_BL egkBindingBl = new EGK_BINDING_BL();
		EGK_PATTERN_BL egkPatternBl = new EGK_PATTERN_BL();
		IPluginForm pluginForm;
		/// <summary>
		/// The goods row whose codes were last loaded into egkItems.
		/// </summary>
		EGK_BINDING egkBindingPrev = null;
		/// <summary>
		/// True only while a manual code refresh runs, so auto-fill does not overwrite the filter
		/// text the user typed.
		/// </summary>
		bool customFilter = false;
		#endregion

		#region Constructors
		/// <summary>Конструктор метода инициализации формы</summary>
		/// <param name="goodsName">Наименование товара</param>
		/// <param name="form">Экземпляр формы</param>
		public EgkBindingForm(IPluginForm form, string goodsName) {
			// The name must be set before Create, because Create loads goods filtered by it.
			InitializeComponent();
			this.textBoxGoodsName.Text = goodsName;
			this.pluginForm = form;
			this.Create();
		}

		/// <summary>Конструктор метода инициализации формы, пустой</summary>
		public EgkBindingForm() {
			// Without a plugin form, bind and unbind skip RefreshForm.
			InitializeComponent();
			this.Create();
		}
		#endregion

		#region General procedures
		/// <summary>Свойства и параметры компонентов формы</summary>
		private void Create() {

			this.textBoxGoodsName.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TextBoxGoodsName_KeyUp);
			this.textBoxGoodsName.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.textBoxGoodsName.EnterMoveNextControl = false;
			this.textBoxGoodsName.ValueRequired = false;

			this.textBoxStore.SelectButtonClick += new EventHandler(this.TextBoxStore_SelectButtonClick);
			this.textBoxStore.CloseButtonClick += new EventHandler(this.TextBoxStore_CloseButtonClick);
			this.textBoxStore.BorderStyle = BorderStyle.Fixed3D;
			this.textBoxStore.ValueRequired = false;
			// These replace the designer's data members, so the editor carries store id and name.
			this.textBoxStore.DataMemberId = "ID_STORE";
			this.textBoxStore.DataMember = "NAME";

			this.goodsItems.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.goodsItems.DataGridView.MouseUp += new MouseEventHandler(this.GoodsItems_MouseUp);
			this.goodsItems.DataGridView.KeyDown += new KeyEventHandler(this.Items_KeyDown);
			this.goodsItems.DataGridView.KeyUp += new KeyEventHandler(this.GoodsItems_KeyUp);
			// Both grids are read-only; data changes go only through Bind and UnBind.
			this.goodsItems.DataGridView.ReadOnly = true;

			this.egkItems.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.egkItems.DataGridView.DoubleClick += new EventHandler(this.EgkItems_DoubleClick);
			this.egkItems.DataGridView.KeyDown += new KeyEventHandler(this.Items_KeyDown);
			this.egkItems.DataGridView.KeyUp += new KeyEventHandler(this.EgkItems_KeyUp);
			this.egkItems.DataGridView.ReadOnly = true;

			// Initial load; the handlers ignore their null sender and args.
			this.ButtonRefreshGoods_Click(null, null);
		}

		#endregion

		#region Control events
		void ButtonRefreshGoods_Click(object o, EventArgs e) {
			// Keeps the selected row across reloads; e.g. position 7 with only 5 rows after reload
			// falls back to 0, as does -1.
			int position = this.goodsItems.BindingSource == null ? 0 : this.goodsItems.BindingSource.Position;
			Cursor currentCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			try {
				// ValueId is 0 when no store has been chosen or after the close button clears it.
				var list = this.egkBindingBl.ListGoods(this.textBoxStore.ValueId, this.checkBoxNo.Checked, this.checkBoxRem.Checked, this.textBoxGoodsName.Text);
				this.goodsItems.DataSource = list;
				position = (position < 0 || position > this.goodsItems.BindingSource.Count - 1) ? 0 : position;
				this.goodsItems.BindingSource.Position = position;
				// Codes are reloaded for whichever goods row ended up current.
				ButtonRefreshEgk_Click(null, null);
			}
			finally {
				Cursor.Current = currentCursor;
				// Focus returns to the goods grid even if loading throws.
				this.goodsItems.Focus();
			}
		}
		void ButtonRefreshEgk_Click(object o, EventArgs e) {
			if (chkAutoSetFilter.Checked && !customFilter) { //было включена настройка и не установлен пользовательсикй фильтр
				if (this.goodsItems.BindingSource.Current != null)
					tbGoodsNameLike.Text = ((EGK_BINDING)this.goodsItems.BindingSource.Current).GOODS_NAME;
				else
					tbGoodsNameLike.Text = string.Empty;
			}
			// With no goods row there is nothing to match, so the code list is emptied.
			if (this.goodsItems.BindingSource.Current == null || this.goodsItems.BindingSource.Count == 0 || this.goodsItems.BindingSource == null) {
				this.egkItems.BindingSource.Clear();
				return;
			}
			Cursor currentCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			try {
				string newLike, matchMode;
				// E.g. empty filter uses the full goods name with an empty match mode; "aspirin"
				// becomes "aspirin " with "%"; "aspirin tab" is passed unchanged with "%".
				if (string.IsNullOrEmpty(tbGoodsNameLike.Text)) {
					newLike = ((EGK_BINDING)this.goodsItems.BindingSource.Current).GOODS_NAME;
					matchMode = string.Empty;
				} else {
					if (!tbGoodsNameLike.Text.Contains(" ")) {
						newLike = tbGoodsNameLike.Text + " ";
						matchMode = "%";
					} else {
						newLike = tbGoodsNameLike.Text;
						matchMode = "%";
					}
				}

				var list = egkPatternBl.ListEgk(newLike, matchMode);
				this.egkItems.DataSource = list;
				// Selecting the first code means Enter or F2 binds it without further navigation.
				this.egkItems.BindingSource.Position = 0;
				this.egkBindingPrev = (EGK_BINDING)this.goodsItems.BindingSource.Current;
			}
			finally {
				Cursor.Current = currentCursor;
			}
		}
		void GoodsItems_MouseUp(object o, MouseEventArgs e) {
			this.ButtonRefreshEgk_Click(null, null);
		}
		/// <summary>
		/// Shared key dispatcher. Enter moves focus to the codes grid, arrows reload codes, F2
		/// binds and F3 unbinds only when the row has a code above 0. F5 reloads goods, and Right
		/// and F4 do nothing.
		/// </summary>
		void GoodsItems_KeyUp(object o, KeyEventArgs e) {
			switch (e.KeyCode) {
				case Keys.Return:
					this.egkItems.Focus();
					return;
				case Keys.Up:
				case Keys.Down:
					this.ButtonRefreshEgk_Click(null, null);
					return;
				case Keys.F2:
					if (this.goodsItems.BindingSource.Current == null) return;
					this.ButtonBind_Click(null, null);
					return;
				case Keys.F3:
					if (this.goodsItems.BindingSource.Current == null || ((EGK_BINDING)this.goodsItems.BindingSource.Current).ID_EGK <= 0) return;
					this.ButtonUnbind_Click(null, null);
					return;
				case Keys.F5:
					this.ButtonRefreshGoods_Click(null, null);
					return;
				case Keys.Right:
				case Keys.F4:
					return;
			}
		}
		/// <summary>
		/// In the codes grid Enter acts as F2. Arrows only move within the codes and do not reload
		/// them. Any other key is forwarded, so F2, F3 and F5 work from either grid.
		/// </summary>
		void EgkItems_KeyUp(object o, KeyEventArgs e) {
			switch (e.KeyCode) {
				case Keys.Return:
					GoodsItems_KeyUp(null, new KeyEventArgs(Keys.F2));
					return;
				case Keys.Up:
				case Keys.Down:
					return;
			}
			GoodsItems_KeyUp(null, e);
		}
		void Items_KeyDown(object o, KeyEventArgs e) {
			// Enter keeps the selected row, so KeyUp acts on that goods or code row.
			if (e.KeyCode == Keys.Return)
				e.Handled = true;
		}
		/// <summary>
		/// A double-click takes the same path as Enter, binding the chosen code.
		/// </summary>
		void EgkItems_DoubleClick(object o, EventArgs e) {
			this.EgkItems_KeyUp(null, new KeyEventArgs(Keys.Return));
		}
		/// <summary>
		/// Enter in the name box reloads the goods list with that name.
		/// </summary>
		void TextBoxGoodsName_KeyUp(object o, KeyEventArgs e) {
			switch (e.KeyCode) {
				case Keys.Return:
					this.ButtonRefreshGoods_Click(null, null);
					return;
			}
		}
		/// <summary>
		/// Bind gets the goods id, the row's current code (0 if none) and the chosen code. The row
		/// is then updated in memory instead of reloading the list.
		/// </summary>
		void ButtonBind_Click(object o, EventArgs e) {
			if (this.egkItems.BindingSource.Current == null) return;
			if (this.goodsItems.BindingSource.Current == null) return;

			this.egkBindingBl.Bind(((EGK_BINDING)this.goodsItems.BindingSource.Current).ID_GOODS, ((EGK_BINDING)this.goodsItems.BindingSource.Current).ID_EGK, ((EGK_PATTERN)this.egkItems.BindingSource.Current).ID_EGK);
			((EGK_BINDING)this.goodsItems.BindingSource.Current).ID_EGK = ((EGK_PATTERN)this.egkItems.BindingSource.Current).ID_EGK;
			((EGK_BINDING)this.goodsItems.BindingSource.Current).EGK_NAME = ((EGK_PATTERN)this.egkItems.BindingSource.Current).DRUG_NAME;
			if (this.checkBoxNo.Checked) { //если пользователь просматривал список без кода ЕГК, то удаляем привязанную строку из таблицы
				this.goodsItems.BindingSource.RemoveCurrent();
				this.goodsItems.BindingSource.Position = 0; //переходим на первую строку, чтобы избежать прошлый индекс.
			}
			// Repaints so the patched code and name show at once.
			this.goodsItems.DataGridView.Invalidate();
			if (this.pluginForm != null)
				this.pluginForm.RefreshForm();
		}
		/// <summary>
		/// Does nothing when the row has no code. After UnBind, the row's code is reset to 0 with
		/// an empty name.
		/// </summary>
		void ButtonUnbind_Click(object o, EventArgs e) {
			if (this.goodsItems.BindingSource.Current == null) return;
			if (((EGK_BINDING)this.goodsItems.BindingSource.Current).ID_EGK == 0) return;

			this.egkBindingBl.UnBind(((EGK_BINDING)this.goodsItems.BindingSource.Current).ID_GOODS, ((EGK_BINDING)this.goodsItems.BindingSource.Current).ID_EGK);
			((EGK_BINDING)this.goodsItems.BindingSource.Current).ID_EGK = 0;
			((EGK_BINDING)this.goodsItems.BindingSource.Current).EGK_NAME = string.Empty;

			this.goodsItems.DataGridView.Invalidate();
			if (this.pluginForm != null)
				this.pluginForm.RefreshForm();
		}
		/// <summary>
		/// The picker starts at the current store. Only OK with a non-null store changes the
		/// editor. Errors are logged and focus returns to goods; the list itself is not reloaded
		/// here.
		/// </summary>
		void TextBoxStore_SelectButtonClick(object o, EventArgs e) {
			try {
				using (StoreSelectWrapper wrapper = new StoreSelectWrapper()) {
					wrapper.IdStore = this.textBoxStore.ValueId;
					if (wrapper.Show() == EChooseResult.OK) {
						STORE store = wrapper.Store;
						if (store != null) {
							this.textBoxStore.Value = store.NAME;
							this.textBoxStore.ValueId = store.ID_STORE;
						}
					}
				}
			}
			catch (Exception ex) {
				Logger.Exception(ex);
			}
			finally {
				this.goodsItems.Focus();
			}
		}
		/// <summary>
		/// Clears the store so the next goods reload gets ValueId 0.
		/// </summary>
		void TextBoxStore_CloseButtonClick(object o, EventArgs e) {
			try {
				this.textBoxStore.Value = null;
				this.textBoxStore.ValueId = 0;
			}
			catch (Exception ex) {
				Logger.Exception(ex);
			}
		}
		#endregion

        /// <summary>
        /// Enter in the filter box refreshes codes with customFilter set, so the typed text is
        /// kept, then clears the flag.
        /// </summary>
        private void tbGoodsNameLike_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyData == Keys.Return) {
                customFilter = true;
                this.ButtonRefreshEgk_Click(null, null);
                customFilter = false;
            }
        }

        /// <summary>
        /// Same as Enter in the filter box: a code refresh that keeps the typed filter.
        /// </summary>
        private void bRefreshEgk_Click(object sender, EventArgs e) {
            customFilter = true;
            this.ButtonRefreshEgk_Click(null, null);
            customFilter = false;
        }

    }
}
