/*
 * Lets the user manage groups of analogous goods in an upper grid and the goods bound to the
 * selected group in a lower grid. The list of groups is fetched once into the classifiers cache
 * and filtered locally by keyword. A change of the current group reloads the lower grid from the
 * business object bl. Every toolbar action checks an enabled-state property first, then calls bl,
 * reloads the affected grid, and calls SetControlsState so the buttons match the new selection.
 * Groups whose SOURCE matches the value checked by IsGarroNexGoodsClassifier are read-only here.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ralraRex.CommonEx.GoodsConcurrence;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.GoodsClassifier
{
	public partial class  GoodsClassifier2GoodsEditForm : Form
	{
		public GoodsClassifier2GoodsEditForm()
		{
			InitializeComponent();
			// A change of the current group must reload the goods grid, because the lower grid
			// always shows the members of the group that is current in the upper grid.
			tecGoodsClassifier.BindingSource.CurrentChanged += OnCurrentGoodsClassifierChanged;
			tecGoodsClassifier.DataGridView.KeyDown += OnGoodsClassifierKeyDown;
			tecGoodsClassifier.DataGridView.Enter += OnGridEnter;
			tecGoodsClassifier.DataGridView.Leave += OnGridLeave;
			tecGoods2Classifier.BindingSource.CurrentChanged += OnGoods2ClassifierCurrentChanged;
			tecGoods2Classifier.DataGridView.KeyDown += tecGoods2ClassifierKeyDown;
			tecGoods2Classifier.DataGridView.Enter += OnGridEnter;
			tecGoods2Classifier.DataGridView.Leave += OnGridLeave;
			// The filter box shares the focus handlers with the upper grid, so label1 stays bold
			// while either of them has focus.
			tbGoodsClassifierFilter.Enter += OnGridEnter;
			tbGoodsClassifierFilter.Leave += OnGridLeave;
		}

		private void OnGridLeave(object sender, EventArgs e)
		{
			if (sender == tecGoods2Classifier.DataGridView) label2.Font = new System.Drawing.Font(label2.Font, System.Drawing.FontStyle.Regular);
			if (sender == tecGoodsClassifier.DataGridView || sender == tbGoodsClassifierFilter) label1.Font = new System.Drawing.Font(label1.Font, System.Drawing.FontStyle.Regular);
		}

		/// <summary>
		/// Bolds the caption of whichever section has focus, and OnGridLeave puts it back to
		/// regular, which shows the user where the keyboard commands will act.
		/// </summary>
		private void OnGridEnter(object sender, EventArgs e)
		{
			if (sender == tecGoods2Classifier.DataGridView) label2.Font = new System.Drawing.Font(label2.Font, System.Drawing.FontStyle.Bold);
			if (sender == tecGoodsClassifier.DataGridView || sender == tbGoodsClassifierFilter) label1.Font = new System.Drawing.Font(label1.Font, System.Drawing.FontStyle.Bold);
		}

		/// <summary>
		/// Ctrl+Down and Ctrl+Up move focus filter → groups → goods and back. SuppressKeyPress
		/// keeps the grid from also moving its current row.
		/// </summary>
		private void OnGoodsClassifierKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Down && e.Modifiers == Keys.Control)
			{
				tecGoods2Classifier.DataGridView.Select();
				e.SuppressKeyPress = true;
			}
			if (e.KeyCode == Keys.Up && e.Modifiers == Keys.Control)
			{
				tbGoodsClassifierFilter.Select();
				e.SuppressKeyPress = true;
			}
		}

		private void tecGoods2ClassifierKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Up && e.Modifiers == Keys.Control)
			{
				tecGoodsClassifier.DataGridView.Select();
				e.SuppressKeyPress = true;
			}
			// KeyData must equal Delete with no modifiers held. The call goes through the button
			// handler, so the same enabled check and confirmation apply as for a click.
			if (e.KeyData == Keys.Delete)
			{
				tsbDelGoods_Click(sender, e);
				e.SuppressKeyPress = true;
			}
		}

		private bool AcceptDeleteClassifier()
		{
			var message = string.Format("Удалить выбранную группу аналогов?");
			return MessageBox.Show(message, "Предупреждение", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Yes;
		}

		/// <summary>
		/// Asks for confirmation only when at least one selected row has a non-empty
		/// ID_GOODS_CLASSIFIER; otherwise it returns true without a prompt. It reads rows[0], so it
		/// needs at least one row, which tsbDelGoodsEnabled guarantees.
		/// </summary>
		private bool AcceptDeleteGoods(DataGridViewSelectedRowCollection rows)
		{
			bool fromClassifier = false;
			foreach (DataGridViewRow row in rows)
			{
				if (((GOODS_CLASSIFIER_2_GOODS)row.DataBoundItem).ID_GOODS_CLASSIFIER != Guid.Empty)
				{
					fromClassifier = true;
					break;
				}
			}
			var message = string.Format(@"Удалить {0}
из групп аналогов?", rows.Count > 1 ? "выбранные товары" : string.Format("[{0}]", ((GOODS_CLASSIFIER_2_GOODS)rows[0].DataBoundItem).GOODS_NAME));

			return !fromClassifier || MessageBox.Show(message, "Предупреждение",
				MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Yes;
		}

		private bool AcceptAddGoods(DataGridViewSelectedRowCollection rows)
		{
			var message = string.Format(@"Добавить {0}
в выбранную группу аналогов?", rows.Count > 1 ? "выбранные товары" : string.Format("[{0}]", ((GOODS_CLASSIFIER_2_GOODS)rows[0].DataBoundItem).GOODS_NAME));
			return MessageBox.Show(message, "Предупреждение",
				MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Yes;
		}

		/// <summary>
		/// Data is loaded only here, not in the Load handler, so the owner must call Init for the
		/// grids to show anything.
		/// </summary>
		public void Init()
		{
			RefreshGoodsClassifier();
			SetControlsState();
		}

		private void OnGoods2ClassifierCurrentChanged(object sender, EventArgs e)
		{
			SetControlsState();
		}

		private void OnGoodsCurrentChanged(object sender, EventArgs e)
		{
			SetControlsState();
		}

		private void OnCurrentGoodsClassifierChanged(object sender, EventArgs e)
		{
			RefreshGoods2Classifier();
			SetControlsState();
		}

		private void RefreshGoods2Classifier()
		{
			GOODS_CLASSIFIER selGoodsClassifier = (GOODS_CLASSIFIER)tecGoodsClassifier.BindingSource.Current;
			tecGoods2Classifier.DataSource = bl.Goods2GoodsClassifierList(selGoodsClassifier);
		}

		/// <summary>
		/// Only the grid behaviour is set up here: the context menus are emptied and full-row
		/// selection is turned on for both grids. Multi-select is enabled for the goods grid only,
		/// so several goods can be removed at once.
		/// </summary>
		private void GoodsClassifier2GoodsBindForm_Load(object sender, EventArgs e)
		{
			tecGoodsClassifier.ContextMenuGrid.Items.Clear();
			tecGoods2Classifier.ContextMenuGrid.Items.Clear();
			tecGoods2Classifier.DataGridView.MultiSelect = true;
			tecGoodsClassifier.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			tecGoods2Classifier.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			tecGoodsClassifier.DataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
			tecGoods2Classifier.DataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
			LoadSettings();
		}

		/// <summary>
		/// The click handlers read these same properties again, so keyboard paths and stale button
		/// states follow the same rules.
		/// </summary>
		void SetControlsState()
		{
			tsbAddGoodsClassifier.Enabled = tsbAddGoodsClassifierEnabled;
			tsbEditGoodsClassifier.Enabled = tsbEditGoodsClassifierEnabled;
			tsbDelGoodsClassifier.Enabled = tsbDelGoodsClassifierEnabled;
			tsbDelGoods.Enabled = tsbDelGoodsEnabled;
			tsbAddGoods.Enabled = tsbAddGoodsEnabled;
		}

		bool tsbAddGoodsClassifierEnabled
		{
			get
			{
				return true;
			}
		}

		private void tsbAddGoodsClassifier_Click(object sender, EventArgs e)
		{
			if (!tsbAddGoodsClassifierEnabled)
				return;
			string newClassifierName = string.Empty;
			GOODS_CLASSIFIER newClassifier;
			// Guid.Empty makes EditGoodsClassifier create a new group. After a refresh, the new
			// object is made current through IndexOf.
			if (!EditGoodsClassifier(Guid.Empty, newClassifierName, out newClassifier))
				return;
			RefreshGoodsClassifier();
			tecGoodsClassifier.BindingSource.Position = tecGoodsClassifier.BindingSource.IndexOf(newClassifier);
			SetControlsState();
		}

		private string GetNewGoodsClassifierName(GOODS_CLASSIFIER_2_GOODS goods)
		{
			return string.Format("{0} {1}", goods.GOODS_NAME, goods.COUNTRY_NAME);
		}

		/// <summary>
		/// Loads the group by id, then shows the edit dialog and saves only when the dialog returns
		/// OK. The name argument is applied only when id is Guid.Empty, that is, to a new group.
		/// The out value is set even when the user cancels.
		/// </summary>
		private bool EditGoodsClassifier(Guid id, string name, out GOODS_CLASSIFIER classifier)
		{
			using (GoodsClassifierForm frm = new GoodsClassifierForm())
			{
				classifier = bl.Load(id);
				if (id == Guid.Empty && classifier != null)
					classifier.NAME = name;
				frm.Init(classifier);
				if (frm.ShowDialog() == DialogResult.OK)
				{
					bl.Save(classifier);
					return true;
				}
				else
					return false;
			}
		}

		bool tsbEditGoodsClassifierEnabled
		{
			get
			{
				// The current group is required, and groups from that read-only source can't be
				// edited.
				return tecGoodsClassifier.BindingSource.Current != null && !IsGarroNexGoodsClassifier((GOODS_CLASSIFIER)tecGoodsClassifier.BindingSource.Current);
			}
		}

		private void tsbEditGoodsClassifier_Click(object sender, EventArgs e)
		{
			if (!tsbEditGoodsClassifierEnabled)
				return;
			GOODS_CLASSIFIER classifier = (GOODS_CLASSIFIER)tecGoodsClassifier.BindingSource.Current;
			if (!EditGoodsClassifier(classifier.ID_GOODS_CLASSIFIER, string.Empty, out classifier))
				return;
			RefreshGoodsClassifier();
			tecGoodsClassifier.BindingSource.Position = tecGoodsClassifier.BindingSource.IndexOf(classifier);
			SetControlsState();
		}

		bool tsbDelGoodsClassifierEnabled
		{
			get
			{
				return tecGoodsClassifier.BindingSource.Current != null && !IsGarroNexGoodsClassifier((GOODS_CLASSIFIER)tecGoodsClassifier.BindingSource.Current);
			}
		}

		private void tsbDelGoodsClassifier_Click(object sender, EventArgs e)
		{
			if (!tsbDelGoodsClassifierEnabled)
				return;
			// Asks for confirmation before reading the current group, so a No answer changes
			// nothing.
			if (!AcceptDeleteClassifier()) return;
			GOODS_CLASSIFIER classifier = (GOODS_CLASSIFIER)tecGoodsClassifier.BindingSource.Current;
			bl.Delete(classifier);
			RefreshGoodsClassifier();
			SetControlsState();
		}

		List<GOODS_CLASSIFIER> classifiers;

		/// <summary>
		/// Refetches every group from bl, then reapplies the current filter text, so a refresh
		/// keeps the user's filter.
		/// </summary>
		private void RefreshGoodsClassifier()
		{
			classifiers = bl.GoodsClassifierList();
			ApplyGoodsClassifierFilter();
		}

		private void ApplyGoodsClassifierFilter()
		{
			var filterText = tbGoodsClassifierFilter.Text.Trim().ToLower();
			var goodsNames = Concurence.SplitIntoKeywords(filterText);

			tecGoodsClassifier.DataSource = GetGoodsClassifiers(goodsNames, new string[0]);
		}

		/// <summary>
		/// With keywords, a group is kept only when every keyword matches one of its Keywords. A
		/// numeric keyword needs an exact case-insensitive match and any other keyword needs a
		/// substring match. For "aspirin 500", a group needs a keyword containing "aspirin" and a
		/// keyword equal to "500". ApplyGoodsClassifierFilter passes an empty cs, so an empty
		/// filter returns the whole cached list.
		/// </summary>
		private IEnumerable<GOODS_CLASSIFIER> GetGoodsClassifiers(string[] ss, string[] cs = null)
		{
			if (ss != null && ss.Length > 0)
				return classifiers.Where(c => ss.All((k) =>
				{
					int n;
					if (int.TryParse(k, out n))
						return c.Keywords.Any(s => s.Equals(k, StringComparison.InvariantCultureIgnoreCase));
					return c.Keywords.Any(s => s.IndexOf(k, StringComparison.InvariantCultureIgnoreCase) >= 0);
				})).ToList();
			if (cs != null && cs.Length > 0)
				return classifiers.Where(c => cs.Contains(c.NAME)).ToList();
			return classifiers;
		}

		private void tsbRefreshGoodsClassifier_Click(object sender, EventArgs e)
		{
			RefreshGoodsClassifier();
			SetControlsState();
		}

		bool tsbDelGoodsEnabled
		{
			get
			{
				// Removal needs at least one selected goods row and an editable current group.
				return tecGoods2Classifier.DataGridView.SelectedRows.Count > 0 &&
					tecGoodsClassifier.BindingSource.Current != null &&
					!IsGarroNexGoodsClassifier((GOODS_CLASSIFIER)tecGoodsClassifier.BindingSource.Current);
			}
		}
		private void tsbDelGoods_Click(object sender, EventArgs e)
		{
			if (!tsbDelGoodsEnabled)
			{
				return;
			}
			if (!AcceptDeleteGoods(tecGoods2Classifier.DataGridView.SelectedRows))
			{
				return;
			}
			List<GOODS_CLASSIFIER_2_GOODS> goods = new List<GOODS_CLASSIFIER_2_GOODS>();

			// Each selected grid row is mapped to its bound item by row index in the
			// BindingSource, and the whole batch goes to RemoveGoods in one call.
			foreach (DataGridViewRow row in tecGoods2Classifier.DataGridView.SelectedRows)
			{
				int index = row.Index;
				GOODS_CLASSIFIER_2_GOODS good = (GOODS_CLASSIFIER_2_GOODS)tecGoods2Classifier.BindingSource[index];
				goods.Add(good);
			}
			bl.RemoveGoods(goods);
			RefreshGoods2Classifier();
			SetControlsState();
		}

		private void tsbRefreshGoods2Classifier_Click(object sender, EventArgs e)
		{
			RefreshGoods2Classifier();
			SetControlsState();
		}

		bool tsbAddGoodsEnabled
		{
			get
			{
				return tecGoodsClassifier.BindingSource.Current != null && !IsGarroNexGoodsClassifier((GOODS_CLASSIFIER)tecGoodsClassifier.BindingSource.Current);
			}
		}

		internal enum ObjectType { Classifier, Goods };
		internal enum Action { Add, Remove };

		/// <summary>
		/// After the goods are added, the group list is reloaded from bl with the current filter
		/// applied again.
		/// </summary>
		private void tsbAddGoods_Click(object sender, EventArgs e)
		{
			AddGoods(true);
			RefreshGoodsClassifier();
		}

		/// <summary>
		/// Является ли группа аналогов фарммданных
		/// </summary>
		bool IsGarroNexGoodsClassifier(GOODS_CLASSIFIER classifier)
		{
			// A null group counts as not read-only, so goods without a known group can be added.
			return classifier != null && classifier.SOURCE == "ФД";
		}

		private void AddGoods(bool showWarning)
		{
			if (!tsbAddGoodsEnabled)
			{
				return;
			}
			GOODS_CLASSIFIER selectedClassifier = (GOODS_CLASSIFIER)tecGoodsClassifier.BindingSource.Current;
			// list starts as a copy of the group's current members, so ReplaceGoods receives the
			// existing rows together with the added ones.
			List<GOODS_CLASSIFIER_2_GOODS> list = new List<GOODS_CLASSIFIER_2_GOODS>(((List<GOODS_CLASSIFIER_2_GOODS>)tecGoods2Classifier.DataSource));
			// New goods are numbered after the highest existing RAITING. With ratings 0, 1 and 4,
			// added goods get 5, 6 and so on. An empty group starts them at 0.
			int raiting = ((List<GOODS_CLASSIFIER_2_GOODS>)tecGoods2Classifier.DataSource).Count == 0 ? -1 : ((List<GOODS_CLASSIFIER_2_GOODS>)tecGoods2Classifier.DataSource).Max(x => x.RAITING);
			List<string> fdGoods = new List<string>();

			using (GoodsSelectWrapper gsw = new GoodsSelectWrapper())
			{
				gsw.Selected += delegate
				{
					IGridController ctrl = gsw.Plugin.Grid(0);
					foreach (DataRow row in ctrl.SelectedRows())
					{
						GOODS_CLASSIFIER_2_GOODS gc = new GOODS_CLASSIFIER_2_GOODS()
						{
							ID_GOODS_CLASSIFIER = selectedClassifier.ID_GOODS_CLASSIFIER,
							GOODS_CLASSIFIER = selectedClassifier.NAME,
							ID_GOODS = row.GetGuid("ID_GOODS_GLOBAL"),
							GOODS_NAME = row.GetString("NAME")
						};
						Guid oldClassifierGuid = row.GetGuid("ID_GOODS_CLASSIFIER");
						// The good's previous group is looked up in the cached classifiers. If
						// that group is not in the cache, oldClassifier is null and the good is
						// added without a prompt.
						GOODS_CLASSIFIER oldClassifier = classifiers.Find(x => x.ID_GOODS_CLASSIFIER == oldClassifierGuid);
						// Goods already in a read-only group are never moved. They are collected
						// and reported after the save.
						if (IsGarroNexGoodsClassifier(oldClassifier))
						{
							fdGoods.Add(gc.GOODS_NAME);
							continue;
						}
						var result = DialogResult.None;
						if (oldClassifier != null && oldClassifier.ID_GOODS_CLASSIFIER != selectedClassifier.ID_GOODS_CLASSIFIER)
						{
							result = MessageBox.Show(string.Format("Товар '{0}' уже содержится в группе аналогов ({1}). Перенести товар в группу аналогов '{2}'?",
								gc.GOODS_NAME, oldClassifier.NAME, selectedClassifier.NAME),
								"Предупреждение", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
						}
						// Cancel clears both lists and leaves the handler, which skips the
						// remaining selected rows and leaves nothing to save. No skips only this
						// one good.
						if (result == DialogResult.Cancel)
						{
							list.Clear();
							fdGoods.Clear();
							return;
						}
						if (result == DialogResult.None || result == DialogResult.Yes)
						{
							gc.RAITING = ++raiting;
							list.Add(gc);
						}
					}
				};
				// The save below runs only when the user confirms a choice. Any other result
				// leaves without saving, and the using block disposes the wrapper.
				if (gsw.Show() != EChooseResult.OK)
				{
					return;
				}
			}

			// After the save, the grid is reloaded and every saved good is selected again. The
			// first one in list becomes the current row.
			if (list.Count > 0)
			{
				bl.ReplaceGoods(list);
				RefreshGoods2Classifier();
				var firstSelected = list[0];
				foreach (DataGridViewRow tgoodsrow in tecGoods2Classifier.DataGridView.Rows)
				{
					var gc2g = (GOODS_CLASSIFIER_2_GOODS)tgoodsrow.DataBoundItem;
					if (list.Exists(t => t.ID_GOODS == gc2g.ID_GOODS))
						tgoodsrow.Selected = true;
					if (gc2g.ID_GOODS == firstSelected.ID_GOODS)
						tecGoods2Classifier.BindingSource.Position = tecGoods2Classifier.BindingSource.IndexOf(gc2g);
				}
				SetControlsState();
				// The warning about skipped goods appears only inside this branch, so it is not
				// shown when list ended up empty.
				if (fdGoods.Count > 0)
					MessageBox.Show(string.Format("Товары:\n  {0}\nне были перенесены в группу \"{1}\", т.к. уже входят в группу аналогов ФД", string.Join(",\n  ", fdGoods), selectedClassifier.NAME), "Предупреждение", MessageBoxButtons.OK, MessageBoxIcon.Warning,
						MessageBoxDefaultButton.Button1);
			}
		}

		private void GoodsClassifier2GoodsBindForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			SaveSettings();
		}

		private void LoadSettings()
		{

		}

		private void SaveSettings()
		{

		}

		private void tbGoodsClassifierFilter_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyData == Keys.Enter)
			{
				ApplyGoodsClassifierFilter();
				e.SuppressKeyPress = true;
			}
			if (e.KeyCode == Keys.Down && e.Modifiers == Keys.Control)
			{
				tecGoodsClassifier.DataGridView.Select();
				e.SuppressKeyPress = true;
			}
		}

		/// <summary>
		/// Once the form is visible, marks the first row as selected where a current item exists
		/// but no row is selected yet. This makes the selection-based enabled checks, such as
		/// tsbDelGoodsEnabled, see a row.
		/// </summary>
		private void GoodsClassifier2GoodsBindForm_Shown(object sender, EventArgs e)
		{
			if (tecGoodsClassifier.DataGridView.SelectedRows.Count == 0 && tecGoodsClassifier.BindingSource.Current != null)
				tecGoodsClassifier.DataGridView.Rows[0].Selected = true;
			if (tecGoods2Classifier.DataGridView.SelectedRows.Count == 0 && tecGoods2Classifier.BindingSource.Current != null)
				tecGoods2Classifier.DataGridView.Rows[0].Selected = true;
			SetControlsState();
		}

		/// <summary>
		/// One business-object instance serves all loads and saves for the life of the form.
		/// </summary>
		GOODS_CLASSIFIER_BL bl = new GOODS_CLASSIFIER_BL();

		/// <summary>
		/// Only edits in the RAITING column are stored, and they are saved row by row as soon as
		/// the cell edit ends. Edits in other columns are not saved here.
		/// </summary>
		private void tecGoods2Classifier_GridCellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			DataGridViewColumn column = tecGoods2Classifier.DataGridView.Columns[e.ColumnIndex];
			if (column == null || column.DataPropertyName != "RAITING")
				return;
			GOODS_CLASSIFIER_2_GOODS row = (GOODS_CLASSIFIER_2_GOODS)tecGoods2Classifier.DataGridView.Rows[e.RowIndex].DataBoundItem;
			bl.SaveRaiting(row);
		}
	}
}
