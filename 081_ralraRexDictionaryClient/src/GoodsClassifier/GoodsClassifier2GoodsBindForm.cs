/*
 * Binds goods to analogue groups using three stacked grids: the groups (with a text filter), the
 * goods in the current group, and all goods (with their own filter), where goods already linked to
 * a group are painted green. Every load and save goes through the single business-logic object.
 * The full group and goods lists are cached in fields and filtered in memory when Enter is pressed
 * in a filter box. Changing the current group reloads the middle grid. Toolbar buttons and
 * keyboard shortcuts create, edit and delete groups, add goods to the current or a new group, and
 * unlink goods; each action updates the local goods objects in place, repaints, and then calls
 * SetControlsState. The owner must call Init to load data; Load shapes the grids and Shown selects
 * the first rows.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Dictionary.Client.GoodsClassifier
{
	/// <summary>
	/// Форма привязки товаров к классификатору.
	/// </summary>
	[Obsolete]
	public class GoodsClassifier2GoodsBindForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Объекты для удаления.
		/// </summary>
		internal enum ObjectType
		{
			/// <summary>
			/// Классификатор.
			/// </summary>
			Classifier,

			/// <summary>
			/// Предмет классификации.
			/// </summary>
			Goods
		}

		/// <summary>
		/// Действие.
		/// </summary>
		internal enum Action
		{
			/// <summary>
			/// Добавить.
			/// </summary>
			Add,
			/// <summary>
			/// Удалить.
			/// </summary>
			Remove
		}

		/// <summary>
		/// Single business-logic object through which every load, save, delete and rating update on
		/// this form goes.
		/// </summary>
		private ralraRex.Dictionary.Server.GOODS_CLASSIFIER_BL bl = new ralraRex.Dictionary.Server.GOODS_CLASSIFIER_BL();

		/// <summary>
		/// Full, unfiltered list of analogue groups from the last RefreshGoodsClassifier; the group
		/// filter is applied to this cache in memory, so filtering does not reload from the server.
		/// </summary>
		private List<ralraRex.Dictionary.BusinessObjects.GOODS_CLASSIFIER> classifiers;
		/// <summary>
		/// Full, unfiltered goods list from the last RefreshGoods; a row counts as linked to a
		/// group when its ID_GOODS_CLASSIFIER is not Guid.Empty, which drives the green
		/// highlighting and the delete confirmation.
		/// </summary>
		private List<ralraRex.Dictionary.BusinessObjects.GOODS_CLASSIFIER_2_GOODS> goods;

		private System.ComponentModel.IContainer components;
		private ralraRex.MetaData.Core.MetaGe.TableEditorControl tecGoodsClassifier;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel panel2;
		private ralraRex.MetaData.Core.MetaGe.TableEditorControl tecGoods2Classifier;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.ToolStrip tsGoodsClassifier;
		private System.Windows.Forms.ToolStripButton tsbAddGoodsClassifier;
		private System.Windows.Forms.ToolStripButton tsbDelGoodsClassifier;
		private System.Windows.Forms.ToolStrip tsGoodsClassifier2Goods;
		private System.Windows.Forms.ToolStripButton tsbDelGoods;
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.Panel panel3;
		private ralraRex.MetaData.Core.MetaGe.TableEditorControl tecGoods;
		private System.Windows.Forms.ToolStrip tsGoods;
		private System.Windows.Forms.ToolStripButton tsbAddGoods;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ToolStripButton tsbEditGoodsClassifier;
		private System.Windows.Forms.ToolStripButton tsbRefreshGoodsClassifier;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripButton tsbRefreshGoods2Classifier;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripButton tsbRefreshGoods;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox tbGoodsClassifierFilter;
		private System.Windows.Forms.ToolStripButton tsbAdd2NewGroup;
		private System.Windows.Forms.Panel panel5;
		private System.Windows.Forms.Label lSearch;
		private System.Windows.Forms.TextBox tbGoodsFilter;

		/// <summary> 
		/// Конструктор формы.
		/// </summary>
		public GoodsClassifier2GoodsBindForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            //Классификаторы
            tecGoodsClassifier.BindingSource.CurrentChanged += new EventHandler(OnCurrentGoodsClassifierChanged);
            // Every grid gets a KeyDown handler for Ctrl+Up/Ctrl+Down focus moves and its own
            // shortcuts, and shared Enter/Leave handlers that bold its header label while it has
            // focus.
            tecGoodsClassifier.DataGridView.KeyDown += new KeyEventHandler(OnGoodsClassifierKeyDown);
            tecGoodsClassifier.DataGridView.Enter += new EventHandler(OnGridEnter);
            tecGoodsClassifier.DataGridView.Leave += new EventHandler(OnGridLeave);

            //Группы аналогов
            tecGoods2Classifier.BindingSource.CurrentChanged += new EventHandler(OnGoods2ClassifierCurrentChanged);
            tecGoods2Classifier.DataGridView.KeyDown += new KeyEventHandler(tecGoods2ClassifierKeyDown);
            tecGoods2Classifier.DataGridView.Enter += new EventHandler(OnGridEnter);
            tecGoods2Classifier.DataGridView.Leave += new EventHandler(OnGridLeave);

            //Товары
            tecGoods.BindingSource.CurrentChanged += new EventHandler(OnGoodsCurrentChanged);
            // Paints goods that are already bound to some group.
            tecGoods.DataGridView.CellFormatting += new DataGridViewCellFormattingEventHandler(OnGoodsCellFormatting);
            tecGoods.DataGridView.KeyDown += new KeyEventHandler(OnGoodsKeyDown);
            tecGoods.DataGridView.Enter += new EventHandler(OnGridEnter);
            tecGoods.DataGridView.Leave += new EventHandler(OnGridLeave);

            // The filter box belongs to the group area, so it bolds the same label as the group
            // grid.
            tbGoodsClassifierFilter.Enter += new EventHandler(OnGridEnter);
            tbGoodsClassifierFilter.Leave += new EventHandler(OnGridLeave);
        }

        /// <summary>
        /// Undoes OnGridEnter: it picks the label by comparing sender with each control and
        /// rebuilds that label's font as Regular; any other sender changes nothing.
        /// </summary>
        private void OnGridLeave(object sender, EventArgs e)
        {
            if (sender == tecGoods.DataGridView)
                label3.Font = new System.Drawing.Font(label3.Font, FontStyle.Regular);

            if (sender == tecGoods2Classifier.DataGridView)
                label2.Font = new System.Drawing.Font(label2.Font, FontStyle.Regular);

            if (sender == tecGoodsClassifier.DataGridView || sender == tbGoodsClassifierFilter)
                label1.Font = new System.Drawing.Font(label1.Font, FontStyle.Regular);
        }

        private void OnGridEnter(object sender, EventArgs e)
        {
            if (sender == tecGoods.DataGridView)
                label3.Font = new System.Drawing.Font(label3.Font, FontStyle.Bold);

            if (sender == tecGoods2Classifier.DataGridView)
                label2.Font = new System.Drawing.Font(label2.Font, FontStyle.Bold);

            if (sender == tecGoodsClassifier.DataGridView || sender == tbGoodsClassifierFilter)
                label1.Font = new System.Drawing.Font(label1.Font, FontStyle.Bold);
        }

        /// <summary>
        /// Focus order from top to bottom is filter box, group grid, group goods grid, goods grid;
        /// Ctrl+Down moves one step down and Ctrl+Up one step up.
        /// </summary>
        private void OnGoodsClassifierKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down && e.Modifiers == Keys.Control)
            {
                tecGoods2Classifier.DataGridView.Select();
                e.SuppressKeyPress = true;	//не хотим, чтобы грид по нажатии Enter'а на грид переходил в edit mode и не реагировал на Ctrl+Enter
            }

            if (e.KeyCode == Keys.Up && e.Modifiers == Keys.Control)
            {
                tbGoodsClassifierFilter.Select();
                e.SuppressKeyPress = true;	//не хотим, чтобы грид по нажатии Enter'а на грид переходил в edit mode и не реагировал на Ctrl+Enter
            }
        }

        private void tecGoods2ClassifierKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up && e.Modifiers == Keys.Control)
            {
                tecGoodsClassifier.DataGridView.Select();
                e.SuppressKeyPress = true;	//не хотим, чтобы грид по нажатии Enter'а на грид переходил в edit mode и не реагировал на Ctrl+Enter
            }

            if (e.KeyCode == Keys.Down && e.Modifiers == Keys.Control)
            {
                tecGoods.DataGridView.Select();
                e.SuppressKeyPress = true;	//не хотим, чтобы грид по нажатии Enter'а на грид переходил в edit mode и не реагировал на Ctrl+Enter
            }

            // Delete here removes the selected rows from the current group only, through the same
            // path as the toolbar button.
            if (e.KeyData == Keys.Delete)
            {
                tsbDelGoods_Click(sender, e);
                e.SuppressKeyPress = true;	//не хотим, чтобы грид по нажатии Enter'а на грид переходил в edit mode
            }
        }

        private void OnGoodsKeyDown(object sender, KeyEventArgs e)
        {
            // Enter adds the selected goods to the current group after confirmation, while Delete
            // unlinks them from whatever group each one is in.
            if (e.KeyData == Keys.Return)
            {
                tsbAddGoods_Click(sender, e);
                e.SuppressKeyPress = true;	//не хотим, чтобы грид по нажатии Enter'а на грид переходил в edit mode
            }

            if (e.KeyData == Keys.Delete)
            {
                RemoveGoodsFromAllClassifiers();
                e.SuppressKeyPress = true;
            }

            if (e.KeyCode == Keys.Up && e.Modifiers == Keys.Control)
            {
                tecGoods2Classifier.DataGridView.Select();
                e.SuppressKeyPress = true;	//не хотим, чтобы грид по нажатии Enter'а на грид переходил в edit mode и не реагировал на Ctrl+Enter
            }

            // Ctrl+Down is swallowed even though nothing lies below, so the grid does not apply
            // its own handling of the key.
            if (e.KeyCode == Keys.Down && e.Modifiers == Keys.Control)
            {
                //ничего не делаем, т.к. это последняя таблица на форме
                e.SuppressKeyPress = true;	//опять же не хотим, чтобы грид по нажатии Enter'а на грид переходил в edit mode и не реагировал на Ctrl+Enter
            }
        }

        /// <summary>
        /// Guard for Delete in the goods grid: at least one row must be selected.
        /// </summary>
        private bool RemoveGoodsFromAllClassifiersEnabled
        {
            get { return tecGoods.DataGridView.SelectedRows.Count > 0; }
        }

        private bool AcceptDeleteClassifier()
        {
            string msg = string.Format("Удалить выбранную группу аналогов?");

            return (System.Windows.Forms.MessageBox.Show(msg, "Предупреждение",
                MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Yes);


        }

        /// <summary>
        /// Asks only when at least one row is linked to a group; if none is, it returns true
        /// without a dialog. The message shows a single row's GOODS_NAME in brackets and a generic
        /// phrase for several rows. For a count of 0 or 1 it reads rows[0], so callers check for a
        /// selected row first.
        /// </summary>
        private bool AcceptDeleteGoods(DataGridViewSelectedRowCollection rows)
        {
            bool hasClassifier = false;
            foreach (DataGridViewRow r in rows)
                if (((GOODS_CLASSIFIER_2_GOODS)r.DataBoundItem).ID_GOODS_CLASSIFIER != Guid.Empty)
                {
                    hasClassifier = true;
                    break;
                }

            string msg = string.Format("Удалить {0}\r\nиз групп аналогов?",
                    rows.Count > 1 ? "выбранные товары" : string.Format("[{0}]", ((GOODS_CLASSIFIER_2_GOODS)rows[0].DataBoundItem).GOODS_NAME)
                    );

            return !hasClassifier || (System.Windows.Forms.MessageBox.Show(msg, "Предупреждение",
                MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Yes);
        }

        /// <summary>
        /// Always asks. It follows the same naming rule as AcceptDeleteGoods and likewise needs at
        /// least one row.
        /// </summary>
        private bool AcceptAddGoods(DataGridViewSelectedRowCollection rows)
        {
            string msg = string.Format("Добавить {0}\r\nв выбранную группу аналогов?",
                    rows.Count > 1 ? "выбранные товары" : string.Format("[{0}]", ((GOODS_CLASSIFIER_2_GOODS)rows[0].DataBoundItem).GOODS_NAME)
                    );

            return (System.Windows.Forms.MessageBox.Show(msg, "Предупреждение",
                MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Yes);
        }

        /// <summary>
        /// Загрузка данных.
        /// </summary>
        public void Init()
		{
			// Nothing in Load fetches data, so this call is what fills the form. Goods are loaded
			// before groups, and the middle grid is filled through OnCurrentGoodsClassifierChanged
			// when the group grid's current item changes. SetControlsState runs last so the
			// buttons reflect the bound data.
			RefreshGoods();
			RefreshGoodsClassifier();

			SetControlsState();
		}

		/// <summary>
		/// Runs for every cell of the goods grid, so a linked row is painted green across all its
		/// cells, with dark green when it is selected.
		/// </summary>
		private void OnGoodsCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			ralraRex.Dictionary.BusinessObjects.GOODS_CLASSIFIER_2_GOODS goods =
				(ralraRex.Dictionary.BusinessObjects.GOODS_CLASSIFIER_2_GOODS)tecGoods.BindingSource[e.RowIndex];

			if (goods != null && goods.ID_GOODS_CLASSIFIER != System.Guid.Empty)
			{
				e.CellStyle.BackColor = System.Drawing.Color.LightGreen;
				e.CellStyle.SelectionBackColor = System.Drawing.Color.DarkGreen;
			}
		}

		private void OnGoods2ClassifierCurrentChanged(object sender, System.EventArgs e)
		{
			SetControlsState();
		}

		private void OnGoodsCurrentChanged(object sender, System.EventArgs e)
		{
			SetControlsState();
		}

		/// <summary>
		/// Rebinds the middle grid to the new group's goods before the buttons are re-evaluated,
		/// because tsbDelGoodsEnabled looks at that grid's selection.
		/// </summary>
		private void OnCurrentGoodsClassifierChanged(object sender, System.EventArgs e)
		{
			RefreshGoods2Classifier();

			SetControlsState();
		}

		private void RefreshGoods2Classifier()
		{
			// Current can be null when the group list is empty or filtered down to nothing; it is
			// passed to the business layer as it is.
			ralraRex.Dictionary.BusinessObjects.GOODS_CLASSIFIER classifier =
				(ralraRex.Dictionary.BusinessObjects.GOODS_CLASSIFIER)tecGoodsClassifier.BindingSource.Current;

			tecGoods2Classifier.DataSource = bl.Goods2GoodsClassifierList(classifier);
		}

		/// <summary>
		/// Load only shapes the grids. It clears their context menus and allows multi-row selection
		/// in the two goods grids, while the group grid keeps its default. It forces full-row
		/// selection, on which the SelectedRows-based code here relies, and turns off header
		/// wrapping.
		/// </summary>
		private void GoodsClassifier2GoodsBindForm_Load(object sender, System.EventArgs e)
		{
            tecGoodsClassifier.ContextMenuGrid.Items.Clear();
            tecGoods2Classifier.ContextMenuGrid.Items.Clear();
            tecGoods.ContextMenuGrid.Items.Clear();

            tecGoods2Classifier.DataGridView.MultiSelect = true;
            tecGoods.DataGridView.MultiSelect = true;

            tecGoodsClassifier.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            tecGoods2Classifier.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            tecGoods.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

            tecGoodsClassifier.DataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
            tecGoods2Classifier.DataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
            tecGoods.DataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
			
			LoadSettings();
		}

		/// <summary>
		/// Called after every data or current-row change. Each button's Enabled comes from a
		/// property, and the click handlers re-check that same property because keyboard shortcuts
		/// call them without going through the button.
		/// </summary>
		private void SetControlsState()
		{
			tsbAddGoodsClassifier.Enabled = tsbAddGoodsClassifierEnabled;
			tsbEditGoodsClassifier.Enabled = tsbEditGoodsClassifierEnabled;
			tsbDelGoodsClassifier.Enabled = tsbDelGoodsClassifierEnabled;
			tsbDelGoods.Enabled = tsbDelGoodsEnabled;
			tsbAddGoods.Enabled = tsbAddGoodsEnabled;
			tsbAdd2NewGroup.Enabled = tsbAdd2NewGroupEnabled;
		}

		private bool tsbAddGoodsClassifierEnabled
		{
			get { return true; }
		}

		private void tsbAddGoodsClassifier_Click(object sender, System.EventArgs e)
		{
			if (!tsbAddGoodsClassifierEnabled)
				return;

			string newName = string.Empty;
			int index = -1;

			// If a goods row is selected, the first selected row supplies the proposed name;
			// otherwise the dialog opens with an empty name.
			if (tecGoods.DataGridView.SelectedRows.Count > 0)
			{
				index = tecGoods.DataGridView.SelectedRows[0].Index;
				newName = GetNewGoodsClassifierName((GOODS_CLASSIFIER_2_GOODS)tecGoods.BindingSource[index]);
			}

			GOODS_CLASSIFIER classifier = null;

			if (!EditGoodsClassifier(Guid.Empty, newName, out classifier))
				return;

			// The reload reapplies the text still in the filter box, so the new group appears only
			// if it passes that filter; tsbAdd2NewGroup_Click clears the box first for this
			// reason.
			RefreshGoodsClassifier();
			tecGoodsClassifier.BindingSource.Position = tecGoodsClassifier.BindingSource.IndexOf(classifier);

			SetControlsState();
		}

		/// <summary>
		/// Example: GOODS_NAME "Aspirin" and COUNTRY_NAME "Germany" give "Aspirin Germany"; a null
		/// part formats as empty, leaving a trailing or leading space.
		/// </summary>
		private string GetNewGoodsClassifierName(GOODS_CLASSIFIER_2_GOODS goods)
		{
			return string.Format("{0} {1}", goods.GOODS_NAME, goods.COUNTRY_NAME);
		}

		/// <summary>
		/// Loads the group by id, with Guid.Empty for a new one, and presets the name only for a
		/// new group. The dialog edits that object, which is saved only when the dialog returns OK.
		/// The out value is the loaded object in both outcomes, and callers use it only when true
		/// is returned. A null from Load skips the name preset and is handed to the dialog as it
		/// is.
		/// </summary>
		private bool EditGoodsClassifier(Guid id, string name, out GOODS_CLASSIFIER classifier)
		{
			using (GoodsClassifierForm frm = new GoodsClassifierForm())
			{
				classifier = bl.Load(id);

				if (id == Guid.Empty && classifier != null)
					classifier.NAME = name;

				frm.Init(classifier);

				if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					bl.Save(classifier);
					return true;
				}
				else
					return false;
			}
		}

		private bool tsbEditGoodsClassifierEnabled
		{
			get { return tecGoodsClassifier.BindingSource.Current != null; }
		}

		private void tsbEditGoodsClassifier_Click(object sender, System.EventArgs e)
		{
			if (!tsbEditGoodsClassifierEnabled)
				return;

			GOODS_CLASSIFIER classifier =
				(GOODS_CLASSIFIER)tecGoodsClassifier.BindingSource.Current;

			// The name argument is ignored for an existing id, so string.Empty is passed.
			if (!EditGoodsClassifier(classifier.ID_GOODS_CLASSIFIER, string.Empty, out classifier))
				return;

			RefreshGoodsClassifier();
			// Re-selects the edited group after the reload, located by IndexOf on the object
			// returned by EditGoodsClassifier.
			tecGoodsClassifier.BindingSource.Position = tecGoodsClassifier.BindingSource.IndexOf(classifier);

			SetControlsState();
		}

		private bool tsbDelGoodsClassifierEnabled
		{
			get { return tecGoodsClassifier.BindingSource.Current != null; }
		}

		private void tsbDelGoodsClassifier_Click(object sender, System.EventArgs e)
		{
			if (!tsbDelGoodsClassifierEnabled)
				return;

			// Confirmation comes before Current is read, so nothing changes when the user
			// declines.
			if (!AcceptDeleteClassifier())
				return;

			GOODS_CLASSIFIER classifier =
				(GOODS_CLASSIFIER)tecGoodsClassifier.BindingSource.Current;

			// Before the server delete, goods rows in the goods grid that point at this group are
			// unlinked locally, so they lose their green highlight without reloading the goods
			// list.
			foreach (GOODS_CLASSIFIER_2_GOODS goods in tecGoods.BindingSource)
				if (classifier.ID_GOODS_CLASSIFIER == goods.ID_GOODS_CLASSIFIER)
				{
					goods.ID_GOODS_CLASSIFIER = Guid.Empty;
					goods.GOODS_CLASSIFIER = string.Empty;
				}

			bl.Delete(classifier);

			RefreshGoodsClassifier();

			//обновим грид сами,
			//т.к. в связи  BindingList(IList<T>) не реагирует ни на что
			tecGoods.DataGridView.Refresh();

			SetControlsState();
		}

		private void RefreshGoodsClassifier()
		{
			classifiers = bl.GoodsClassifierList();
			ApplyGoodsClassifierFilter();
		}

		private void ApplyGoodsClassifierFilter()
		{
			// The filter text is trimmed and lowercased before it is split into keywords; if no
			// keywords result, the whole cached list is shown.
			string aFilter = tbGoodsClassifierFilter.Text.Trim().ToLower();
			string[] ss = ralraRex.CommonEx.GoodsConcurrence.Concurence.SplitIntoKeywords(aFilter);
			tecGoodsClassifier.DataSource = GetGoodsClassifiers(ss);
		}

		/// <summary>
		/// Keeps an item only when every keyword matches one of its Keywords, ignoring case. A
		/// keyword that parses as int must equal a keyword exactly, while any other keyword only
		/// has to occur inside one. Example: keywords {"asp", "500"} keep an item with {"aspirin",
		/// "500"} but drop one with {"aspirin", "500mg"}. With no keywords the cached list itself
		/// is returned, not a copy.
		/// </summary>
		private IEnumerable<GOODS_CLASSIFIER> GetGoodsClassifiers(string[] ss)
		{
			if (0 < ss.Length)
				return classifiers.Where(c => ss.All(k =>
				{
					int n;
					if (int.TryParse(k, out n))
						return c.Keywords.Any(s => s.Equals(k, StringComparison.InvariantCultureIgnoreCase));
					else
						return c.Keywords.Any(s => s.IndexOf(k, StringComparison.InvariantCultureIgnoreCase) >= 0);
				})).ToList();
			else
				return classifiers;
		}

		private void tsbRefreshGoodsClassifier_Click(object sender, System.EventArgs e)
		{
			RefreshGoodsClassifier();

			SetControlsState();
		}


		/// <summary>
		/// Unlinks the selected goods from their groups. Only rows that currently have a group are
		/// changed and sent to the business layer; if none has one, no dialog appears and an empty
		/// list goes to RemoveGoods.
		/// </summary>
		private void RemoveGoodsFromAllClassifiers()
		{
			if (!RemoveGoodsFromAllClassifiersEnabled)
				return;

			if (!AcceptDeleteGoods(tecGoods.DataGridView.SelectedRows))
				return;

			List<GOODS_CLASSIFIER_2_GOODS> rr = new List<GOODS_CLASSIFIER_2_GOODS>();
			foreach (DataGridViewRow row in tecGoods.DataGridView.SelectedRows)
			{
				GOODS_CLASSIFIER_2_GOODS goods = (GOODS_CLASSIFIER_2_GOODS)tecGoods.BindingSource[row.Index];
				if (goods.ID_GOODS_CLASSIFIER != System.Guid.Empty)
				{
					goods.ID_GOODS_CLASSIFIER = System.Guid.Empty;
					goods.GOODS_CLASSIFIER = string.Empty;
					rr.Add(goods);
				}
			}

			bl.RemoveGoods(rr);

			// The middle grid is reloaded because it may have listed some of the goods just
			// unlinked.
			RefreshGoods2Classifier();

			//обновим грид сами,
			//т.к. в связи  BindingList(IList<T>) не реагирует ни на что
			tecGoods.DataGridView.Refresh();

			SetControlsState();
		}

		private bool tsbDelGoodsEnabled
		{
			get { return tecGoods2Classifier.DataGridView.SelectedRows.Count > 0 && tecGoodsClassifier.BindingSource.Current != null; }
		}

		/// <summary>
		/// Removes the goods selected in the middle grid from the current group and clears the link
		/// on the matching rows of the goods grid.
		/// </summary>
		private void tsbDelGoods_Click(object sender, System.EventArgs e)
		{
			if (!tsbDelGoodsEnabled)
				return;

			if (!AcceptDeleteGoods(tecGoods2Classifier.DataGridView.SelectedRows))
				return;

			List<GOODS_CLASSIFIER_2_GOODS> rr = new List<GOODS_CLASSIFIER_2_GOODS>();
			foreach (DataGridViewRow row in tecGoods2Classifier.DataGridView.SelectedRows)
			{
				int index = row.Index;
				GOODS_CLASSIFIER_2_GOODS goods = (GOODS_CLASSIFIER_2_GOODS)tecGoods2Classifier.BindingSource[index];
				rr.Add(goods);
			}

			// Matching by ID_GOODS, not by reference, finds the goods grid's rows for the same
			// goods so their highlight is cleared.
			foreach (GOODS_CLASSIFIER_2_GOODS goods in tecGoods.BindingSource)
				if (rr.Exists(t => t.ID_GOODS == goods.ID_GOODS))
				{
					goods.ID_GOODS_CLASSIFIER = Guid.Empty;
					goods.GOODS_CLASSIFIER = string.Empty;
				}

			bl.RemoveGoods(rr);

			RefreshGoods2Classifier();

			//обновим грид сами,
			//т.к. в связи  BindingList(IList<T>) не реагирует ни на что
			tecGoods.DataGridView.Refresh();

			SetControlsState();
		}

		private void tsbRefreshGoods2Classifier_Click(object sender, System.EventArgs e)
		{
			RefreshGoods2Classifier();

			SetControlsState();
		}

		/// <summary>
		/// Adding needs both selected goods and a current group.
		/// </summary>
		private bool tsbAddGoodsEnabled
		{
			get { return tecGoods.DataGridView.SelectedRows.Count > 0 && tecGoodsClassifier.BindingSource.Current != null; }
		}

		private void tsbAddGoods_Click(object sender, System.EventArgs e)
		{
			// The cached group list is reloaded, without rebinding the grid, even if AddGoods
			// returned early without changes.
			AddGoods(true);

			classifiers = bl.GoodsClassifierList();
		}

		/// <summary>
		/// With showWarning false the confirmation is skipped; tsbAdd2NewGroup_Click passes false
		/// because the user has just accepted the new-group dialog.
		/// </summary>
		private void AddGoods(bool showWarning)
		{
			if (!tsbAddGoodsEnabled)
				return;

			if (showWarning && !AcceptAddGoods(tecGoods.DataGridView.SelectedRows))
				return;

			List<GOODS_CLASSIFIER_2_GOODS> rr = new List<GOODS_CLASSIFIER_2_GOODS>();

			GOODS_CLASSIFIER classifier = (GOODS_CLASSIFIER)tecGoodsClassifier.BindingSource.Current;

            // Numbering continues after the highest RAITING already in the group. With ratings 0
            // and 2 present, two added goods get 3 and 4; in an empty group the first one gets 0.
            // The cast requires the middle grid's DataSource to be a List.
            int raiting = -1;
            ((List<GOODS_CLASSIFIER_2_GOODS>)tecGoods2Classifier.DataSource).ForEach(_item => { if (_item.RAITING > raiting) raiting = _item.RAITING; });

            foreach (DataGridViewRow row in tecGoods.DataGridView.SelectedRows)
			{
				int index = row.Index;
				GOODS_CLASSIFIER_2_GOODS goods = (GOODS_CLASSIFIER_2_GOODS)tecGoods.BindingSource[index];
				// Each selected goods object is relinked in place, overwriting any previous group
				// id, so it shows green after the Refresh below.
				goods.ID_GOODS_CLASSIFIER = classifier.ID_GOODS_CLASSIFIER;
				goods.GOODS_CLASSIFIER = classifier.NAME;

                List<GOODS_CLASSIFIER_2_GOODS> existings = (List<GOODS_CLASSIFIER_2_GOODS>)tecGoods2Classifier.DataSource;

                goods.RAITING = ++raiting;

                rr.Add(goods);

                // The rating is saved row by row here, and the group links are then written
                // together by ReplaceGoods.
                bl.SaveRaiting(goods);
            }

			bl.ReplaceGoods(rr);

			RefreshGoods2Classifier();

            // rr has at least one item, because tsbAddGoodsEnabled required a selected row.
            GOODS_CLASSIFIER_2_GOODS firstAdded = rr[0];

            //обновим грид сами,
            //т.к. в связи  BindingList(IList<T>) не реагирует ни на что
            foreach (DataGridViewRow gr in tecGoods2Classifier.DataGridView.Rows)
            {
                // After the reload, rows for the added goods are selected, and the current
                // position moves to the first added one, found by ID_GOODS.
                GOODS_CLASSIFIER_2_GOODS gc2g = (GOODS_CLASSIFIER_2_GOODS)gr.DataBoundItem;

                if (rr.Exists(t => t.ID_GOODS == gc2g.ID_GOODS))
                    gr.Selected = true;

                if (gc2g.ID_GOODS == firstAdded.ID_GOODS)
                    tecGoods2Classifier.BindingSource.Position = tecGoods2Classifier.BindingSource.IndexOf(gc2g);
            }

            tecGoods.DataGridView.Refresh();
			SetControlsState();
		}

		private bool tsbAdd2NewGroupEnabled
		{
			get { return tecGoods.DataGridView.SelectedRows.Count > 0; }
		}

		/// <summary>
		/// Creates a group named after the first selected goods and, if the dialog is accepted,
		/// adds all selected goods to it without a second confirmation.
		/// </summary>
		private void tsbAdd2NewGroup_Click(object sender, EventArgs e)
		{
			if (!tsbAdd2NewGroupEnabled)
                return;

            int index = tecGoods.DataGridView.SelectedRows[0].Index;
            string newName = GetNewGoodsClassifierName((GOODS_CLASSIFIER_2_GOODS)tecGoods.BindingSource[index]);

            // The filter is cleared first so that RefreshGoodsClassifier lists every group and the
            // new one can become current; AddGoods then uses whichever group is current.
            tbGoodsClassifierFilter.Text = string.Empty;

            GOODS_CLASSIFIER classifier = null;

            if (!EditGoodsClassifier(Guid.Empty, newName, out classifier))
                return;

            RefreshGoodsClassifier();
            tecGoodsClassifier.BindingSource.Position = tecGoodsClassifier.BindingSource.IndexOf(classifier);

            SetControlsState();

            AddGoods(false);
        }

        private void RefreshGoods()
		{
			// Reloads the full goods list into the cache, then applies the goods filter text to
			// it.
			goods = bl.GoodsList();
			ApplyGoodsFilter();
		}

		private void ApplyGoodsFilter()
		{
			string aFilter = tbGoodsFilter.Text.Trim().ToLower();
			string[] ss = ralraRex.CommonEx.GoodsConcurrence.Concurence.SplitIntoKeywords(aFilter);
			tecGoods.DataSource = GetGoods(ss);
		}

		private IEnumerable<GOODS_CLASSIFIER_2_GOODS> GetGoods(string[] ss)
		{
			if (0 < ss.Length)
				return goods.Where(g => ss.All(k =>
				{
					int n;

					if (int.TryParse(k, out n))
						return g.Keywords.Any(s => s.Equals(k, StringComparison.InvariantCultureIgnoreCase));
					else
						return g.Keywords.Any(s => s.IndexOf(k, StringComparison.InvariantCultureIgnoreCase) >= 0);
				})).ToList();
			else
				return goods;
		}

		private void tsbRefreshGoods_Click(object sender, System.EventArgs e)
		{
			RefreshGoods();

			SetControlsState();
		}

		private void GoodsClassifier2GoodsBindForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			SaveSettings();
		}

		private void LoadSettings()
		{
		}

		private void SaveSettings()
		{
		}

		/// <summary>
		/// Enter applies the group filter; the list is not filtered while the user types.
		/// </summary>
		private void tbGoodsClassifierFilter_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyData == Keys.Return)
			{
				ApplyGoodsClassifierFilter();
				e.SuppressKeyPress = true;
			}

			if (e.KeyCode == Keys.Down && e.Modifiers == Keys.Control)
			{
				tecGoodsClassifier.DataGridView.Select();
				e.SuppressKeyPress = true;	//не хотим, чтобы грид по нажатии Enter'а на грид переходил в edit mode и не реагировал на Ctrl+Enter
			}
		}

		/// <summary>
		/// Runs after Load. In each grid that has a current item but no selected row, the first row
		/// is selected, since the Enabled properties count SelectedRows.
		/// </summary>
		private void GoodsClassifier2GoodsBindForm_Shown(object sender, EventArgs e)
		{
			if (tecGoodsClassifier.DataGridView.SelectedRows.Count == 0 &&
				tecGoodsClassifier.BindingSource.Current != null)
				tecGoodsClassifier.DataGridView.Rows[0].Selected = true;

			if (tecGoods2Classifier.DataGridView.SelectedRows.Count == 0 &&
				tecGoods2Classifier.BindingSource.Current != null)
				tecGoods2Classifier.DataGridView.Rows[0].Selected = true;

            // The rating column is removed from the goods grid only, so ratings stay visible and
            // editable in the middle grid. Removing a column by name throws if no column has that
            // name.
            tecGoods.DataGridView.Columns.Remove("RAITING");

			if (tecGoods.DataGridView.SelectedRows.Count == 0 &&
				tecGoods.BindingSource.Current != null)
				tecGoods.DataGridView.Rows[0].Selected = true;

			SetControlsState();
		}

        /// <summary>
        /// Saves a rating as soon as an edit of a RAITING cell ends; edits of other columns are
        /// ignored here.
        /// </summary>
        private void tecGoods2Classifier_GridCellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            DataGridViewColumn column = tecGoods2Classifier.DataGridView.Columns[e.ColumnIndex];

            if (column == null ||
                column.DataPropertyName != "RAITING")
                return;

            GOODS_CLASSIFIER_2_GOODS gc2g =
                (GOODS_CLASSIFIER_2_GOODS)(tecGoods2Classifier.DataGridView.Rows[e.RowIndex].DataBoundItem);

            bl.SaveRaiting(gc2g);
        }

        /// <summary>
        /// Enter applies the goods filter; nothing is filtered while typing.
        /// </summary>
        private void tbGoodsFilter_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                ApplyGoodsFilter();
                e.SuppressKeyPress = true;
            }
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.tecGoodsClassifier = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
			this.tsGoodsClassifier = new System.Windows.Forms.ToolStrip();
			this.tsbAddGoodsClassifier = new System.Windows.Forms.ToolStripButton();
			this.tsbEditGoodsClassifier = new System.Windows.Forms.ToolStripButton();
			this.tsbDelGoodsClassifier = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.tsbRefreshGoodsClassifier = new System.Windows.Forms.ToolStripButton();
			this.panel4 = new System.Windows.Forms.Panel();
			this.label4 = new System.Windows.Forms.Label();
			this.tbGoodsClassifierFilter = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.tecGoods2Classifier = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
			this.tsGoodsClassifier2Goods = new System.Windows.Forms.ToolStrip();
			this.tsbDelGoods = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.tsbRefreshGoods2Classifier = new System.Windows.Forms.ToolStripButton();
			this.label2 = new System.Windows.Forms.Label();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.panel3 = new System.Windows.Forms.Panel();
			this.tecGoods = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
			this.tsGoods = new System.Windows.Forms.ToolStrip();
			this.tsbAddGoods = new System.Windows.Forms.ToolStripButton();
			this.tsbAdd2NewGroup = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.tsbRefreshGoods = new System.Windows.Forms.ToolStripButton();
			this.panel5 = new System.Windows.Forms.Panel();
			this.tbGoodsFilter = new System.Windows.Forms.TextBox();
			this.lSearch = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.tsGoodsClassifier.SuspendLayout();
			this.panel4.SuspendLayout();
			this.panel2.SuspendLayout();
			this.tsGoodsClassifier2Goods.SuspendLayout();
			this.panel3.SuspendLayout();
			this.tsGoods.SuspendLayout();
			this.panel5.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.tecGoodsClassifier);
			this.panel1.Controls.Add(this.tsGoodsClassifier);
			this.panel1.Controls.Add(this.panel4);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(751, 158);
			this.panel1.TabIndex = 0;
			// 
			// tecGoodsClassifier
			// 
			this.tecGoodsClassifier.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			this.tecGoodsClassifier.DataSource = null;
			this.tecGoodsClassifier.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tecGoodsClassifier.Location = new System.Drawing.Point(0, 39);
			this.tecGoodsClassifier.Mnemocode = "GOODS_CLASSIFIER_TAB";
			this.tecGoodsClassifier.Name = "tecGoodsClassifier";
			this.tecGoodsClassifier.ObjectList = null;
			this.tecGoodsClassifier.SearchingEnabled = true;
			this.tecGoodsClassifier.Size = new System.Drawing.Size(727, 119);
			this.tecGoodsClassifier.TabIndex = 2;
			// 
			// tsGoodsClassifier
			// 
			this.tsGoodsClassifier.Dock = System.Windows.Forms.DockStyle.Right;
			this.tsGoodsClassifier.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.tsbAddGoodsClassifier,
			this.tsbEditGoodsClassifier,
			this.tsbDelGoodsClassifier,
			this.toolStripSeparator1,
			this.tsbRefreshGoodsClassifier});
			this.tsGoodsClassifier.Location = new System.Drawing.Point(727, 39);
			this.tsGoodsClassifier.Name = "tsGoodsClassifier";
			this.tsGoodsClassifier.Size = new System.Drawing.Size(24, 119);
			this.tsGoodsClassifier.TabIndex = 3;
			this.tsGoodsClassifier.Text = "toolStrip1";
			// 
			// tsbAddGoodsClassifier
			// 
			this.tsbAddGoodsClassifier.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbAddGoodsClassifier.Image = global::ralraRex.Dictionary.Client.Properties.Resources.Добавить_16x16;
			this.tsbAddGoodsClassifier.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbAddGoodsClassifier.Name = "tsbAddGoodsClassifier";
			this.tsbAddGoodsClassifier.Size = new System.Drawing.Size(21, 20);
			this.tsbAddGoodsClassifier.Text = "toolStripButton1";
			this.tsbAddGoodsClassifier.ToolTipText = "Добавить группу аналогов";
			this.tsbAddGoodsClassifier.Click += new System.EventHandler(this.tsbAddGoodsClassifier_Click);
			// 
			// tsbEditGoodsClassifier
			// 
			this.tsbEditGoodsClassifier.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbEditGoodsClassifier.Image = global::ralraRex.Dictionary.Client.Properties.Resources.Редактировать_16x16;
			this.tsbEditGoodsClassifier.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbEditGoodsClassifier.Name = "tsbEditGoodsClassifier";
			this.tsbEditGoodsClassifier.Size = new System.Drawing.Size(21, 20);
			this.tsbEditGoodsClassifier.Text = "toolStripButton2";
			this.tsbEditGoodsClassifier.ToolTipText = "Изменить группу аналогов";
			this.tsbEditGoodsClassifier.Click += new System.EventHandler(this.tsbEditGoodsClassifier_Click);
			// 
			// tsbDelGoodsClassifier
			// 
			this.tsbDelGoodsClassifier.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbDelGoodsClassifier.Image = global::ralraRex.Dictionary.Client.Properties.Resources.Удалить_16x16;
			this.tsbDelGoodsClassifier.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbDelGoodsClassifier.Name = "tsbDelGoodsClassifier";
			this.tsbDelGoodsClassifier.Size = new System.Drawing.Size(21, 20);
			this.tsbDelGoodsClassifier.Text = "toolStripButton2";
			this.tsbDelGoodsClassifier.ToolTipText = "Удалить группу аналогов";
			this.tsbDelGoodsClassifier.Click += new System.EventHandler(this.tsbDelGoodsClassifier_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(21, 6);
			// 
			// tsbRefreshGoodsClassifier
			// 
			this.tsbRefreshGoodsClassifier.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbRefreshGoodsClassifier.Image = global::ralraRex.Dictionary.Client.Properties.Resources.Обновить_16x16;
			this.tsbRefreshGoodsClassifier.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbRefreshGoodsClassifier.Name = "tsbRefreshGoodsClassifier";
			this.tsbRefreshGoodsClassifier.Size = new System.Drawing.Size(21, 20);
			this.tsbRefreshGoodsClassifier.Text = "toolStripButton3";
			this.tsbRefreshGoodsClassifier.ToolTipText = "Обновить группы аналогов";
			this.tsbRefreshGoodsClassifier.Click += new System.EventHandler(this.tsbRefreshGoodsClassifier_Click);
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.label4);
			this.panel4.Controls.Add(this.tbGoodsClassifierFilter);
			this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel4.Location = new System.Drawing.Point(0, 13);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(751, 26);
			this.panel4.TabIndex = 1;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(3, 6);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(50, 13);
			this.label4.TabIndex = 0;
			this.label4.Text = "Фильтр:";
			// 
			// tbGoodsClassifierFilter
			// 
			this.tbGoodsClassifierFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tbGoodsClassifierFilter.Location = new System.Drawing.Point(59, 3);
			this.tbGoodsClassifierFilter.Name = "tbGoodsClassifierFilter";
			this.tbGoodsClassifierFilter.Size = new System.Drawing.Size(668, 20);
			this.tbGoodsClassifierFilter.TabIndex = 1;
			this.tbGoodsClassifierFilter.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbGoodsClassifierFilter_KeyDown);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Dock = System.Windows.Forms.DockStyle.Top;
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(97, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Группы аналогов:";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.tecGoods2Classifier);
			this.panel2.Controls.Add(this.tsGoodsClassifier2Goods);
			this.panel2.Controls.Add(this.label2);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(0, 161);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(751, 100);
			this.panel2.TabIndex = 1;
			// 
			// tecGoods2Classifier
			// 
			this.tecGoods2Classifier.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			this.tecGoods2Classifier.DataSource = null;
			this.tecGoods2Classifier.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tecGoods2Classifier.Location = new System.Drawing.Point(0, 13);
			this.tecGoods2Classifier.Mnemocode = "GOODS_CLASSIFIER_2_GOODS_TAB";
			this.tecGoods2Classifier.Name = "tecGoods2Classifier";
			this.tecGoods2Classifier.ObjectList = null;
			this.tecGoods2Classifier.SearchingEnabled = true;
			this.tecGoods2Classifier.Size = new System.Drawing.Size(727, 87);
			this.tecGoods2Classifier.TabIndex = 1;
			this.tecGoods2Classifier.GridCellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.tecGoods2Classifier_GridCellEndEdit);
			// 
			// tsGoodsClassifier2Goods
			// 
			this.tsGoodsClassifier2Goods.Dock = System.Windows.Forms.DockStyle.Right;
			this.tsGoodsClassifier2Goods.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.tsbDelGoods,
			this.toolStripSeparator2,
			this.tsbRefreshGoods2Classifier});
			this.tsGoodsClassifier2Goods.Location = new System.Drawing.Point(727, 13);
			this.tsGoodsClassifier2Goods.Name = "tsGoodsClassifier2Goods";
			this.tsGoodsClassifier2Goods.Size = new System.Drawing.Size(24, 87);
			this.tsGoodsClassifier2Goods.TabIndex = 2;
			this.tsGoodsClassifier2Goods.Text = "toolStrip2";
			// 
			// tsbDelGoods
			// 
			this.tsbDelGoods.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbDelGoods.Image = global::ralraRex.Dictionary.Client.Properties.Resources.Удалить_16x16;
			this.tsbDelGoods.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbDelGoods.Name = "tsbDelGoods";
			this.tsbDelGoods.Size = new System.Drawing.Size(21, 20);
			this.tsbDelGoods.Text = "toolStripButton1";
			this.tsbDelGoods.ToolTipText = "Удалить товар(ы) из выбранной группы";
			this.tsbDelGoods.Click += new System.EventHandler(this.tsbDelGoods_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(21, 6);
			// 
			// tsbRefreshGoods2Classifier
			// 
			this.tsbRefreshGoods2Classifier.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbRefreshGoods2Classifier.Image = global::ralraRex.Dictionary.Client.Properties.Resources.Обновить_16x16;
			this.tsbRefreshGoods2Classifier.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbRefreshGoods2Classifier.Name = "tsbRefreshGoods2Classifier";
			this.tsbRefreshGoods2Classifier.Size = new System.Drawing.Size(21, 20);
			this.tsbRefreshGoods2Classifier.Text = "toolStripButton1";
			this.tsbRefreshGoods2Classifier.ToolTipText = "Обновить список товаров в выбранной группе";
			this.tsbRefreshGoods2Classifier.Click += new System.EventHandler(this.tsbRefreshGoods2Classifier_Click);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Dock = System.Windows.Forms.DockStyle.Top;
			this.label2.Location = new System.Drawing.Point(0, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(154, 13);
			this.label2.TabIndex = 0;
			this.label2.Text = "Товары в выбранной группе:";
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Location = new System.Drawing.Point(0, 158);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(751, 3);
			this.splitter1.TabIndex = 7;
			this.splitter1.TabStop = false;
			// 
			// splitter2
			// 
			this.splitter2.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter2.Location = new System.Drawing.Point(0, 261);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(751, 3);
			this.splitter2.TabIndex = 8;
			this.splitter2.TabStop = false;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.tecGoods);
			this.panel3.Controls.Add(this.tsGoods);
			this.panel3.Controls.Add(this.panel5);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point(0, 264);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(751, 162);
			this.panel3.TabIndex = 2;
			// 
			// tecGoods
			// 
			this.tecGoods.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			this.tecGoods.DataSource = null;
			this.tecGoods.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tecGoods.Location = new System.Drawing.Point(0, 30);
			this.tecGoods.Mnemocode = "GOODS_CLASSIFIER_2_GOODS_TAB";
			this.tecGoods.Name = "tecGoods";
			this.tecGoods.ObjectList = null;
			this.tecGoods.SearchingEnabled = true;
			this.tecGoods.Size = new System.Drawing.Size(727, 132);
			this.tecGoods.TabIndex = 1;
			// 
			// tsGoods
			// 
			this.tsGoods.Dock = System.Windows.Forms.DockStyle.Right;
			this.tsGoods.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.tsbAddGoods,
			this.tsbAdd2NewGroup,
			this.toolStripSeparator3,
			this.tsbRefreshGoods});
			this.tsGoods.Location = new System.Drawing.Point(727, 30);
			this.tsGoods.Name = "tsGoods";
			this.tsGoods.Size = new System.Drawing.Size(24, 132);
			this.tsGoods.TabIndex = 2;
			this.tsGoods.Text = "toolStrip3";
			// 
			// tsbAddGoods
			// 
			this.tsbAddGoods.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbAddGoods.Image = global::ralraRex.Dictionary.Client.Properties.Resources.export_16x16;
			this.tsbAddGoods.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbAddGoods.Name = "tsbAddGoods";
			this.tsbAddGoods.Size = new System.Drawing.Size(21, 20);
			this.tsbAddGoods.Text = "toolStripButton1";
			this.tsbAddGoods.ToolTipText = "Добавить товар в выбранную группу аналогов";
			this.tsbAddGoods.Click += new System.EventHandler(this.tsbAddGoods_Click);
			// 
			// tsbAdd2NewGroup
			// 
			this.tsbAdd2NewGroup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbAdd2NewGroup.Image = global::ralraRex.Dictionary.Client.Properties.Resources.Добавить_16x16;
			this.tsbAdd2NewGroup.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbAdd2NewGroup.Name = "tsbAdd2NewGroup";
			this.tsbAdd2NewGroup.Size = new System.Drawing.Size(21, 20);
			this.tsbAdd2NewGroup.Text = "Добавить в новую группу аналогов";
			this.tsbAdd2NewGroup.ToolTipText = "Добавить в новую группу аналогов";
			this.tsbAdd2NewGroup.Click += new System.EventHandler(this.tsbAdd2NewGroup_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(21, 6);
			// 
			// tsbRefreshGoods
			// 
			this.tsbRefreshGoods.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbRefreshGoods.Image = global::ralraRex.Dictionary.Client.Properties.Resources.Обновить_16x16;
			this.tsbRefreshGoods.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbRefreshGoods.Name = "tsbRefreshGoods";
			this.tsbRefreshGoods.Size = new System.Drawing.Size(21, 20);
			this.tsbRefreshGoods.Text = "toolStripButton1";
			this.tsbRefreshGoods.ToolTipText = "Обновить список товаров";
			this.tsbRefreshGoods.Click += new System.EventHandler(this.tsbRefreshGoods_Click);
			// 
			// panel5
			// 
			this.panel5.Controls.Add(this.tbGoodsFilter);
			this.panel5.Controls.Add(this.lSearch);
			this.panel5.Controls.Add(this.label3);
			this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel5.Location = new System.Drawing.Point(0, 0);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(751, 30);
			this.panel5.TabIndex = 3;
			// 
			// tbGoodsFilter
			// 
			this.tbGoodsFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tbGoodsFilter.Location = new System.Drawing.Point(58, 4);
			this.tbGoodsFilter.Name = "tbGoodsFilter";
			this.tbGoodsFilter.Size = new System.Drawing.Size(668, 20);
			this.tbGoodsFilter.TabIndex = 2;
			this.tbGoodsFilter.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbGoodsFilter_KeyDown);
			// 
			// lSearch
			// 
			this.lSearch.AutoSize = true;
			this.lSearch.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lSearch.Location = new System.Drawing.Point(55, 0);
			this.lSearch.Name = "lSearch";
			this.lSearch.Size = new System.Drawing.Size(0, 13);
			this.lSearch.TabIndex = 1;
			this.lSearch.Visible = false;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(3, 7);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(49, 13);
			this.label3.TabIndex = 0;
			this.label3.Text = "Товары:";
			// 
			// GoodsClassifier2GoodsBindForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(751, 426);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.splitter2);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.panel1);
			this.Name = "GoodsClassifier2GoodsBindForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Настройка групп аналогов";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.GoodsClassifier2GoodsBindForm_FormClosed);
			this.Load += new System.EventHandler(this.GoodsClassifier2GoodsBindForm_Load);
			this.Shown += new System.EventHandler(this.GoodsClassifier2GoodsBindForm_Shown);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.tsGoodsClassifier.ResumeLayout(false);
			this.tsGoodsClassifier.PerformLayout();
			this.panel4.ResumeLayout(false);
			this.panel4.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.tsGoodsClassifier2Goods.ResumeLayout(false);
			this.tsGoodsClassifier2Goods.PerformLayout();
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			this.tsGoods.ResumeLayout(false);
			this.tsGoods.PerformLayout();
			this.panel5.ResumeLayout(false);
			this.panel5.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
    }
}
