/*
 * Lets a user pair entries of a local dictionary with codes imported from an external system, and
 * save those pairings. Init loads the bind record, the imported codes and the bind descriptions,
 * and indexes code names by word. The Load handler then runs both filters. The dictionary filter
 * runs on a background delegate, and an operation counter lets stale runs be thrown away; the
 * import filter runs synchronously over the word index. Binding, deleting and auto-binding edit
 * the Codes lists of the items in `dicts` in memory. Only the save button or a "yes" at closing
 * writes them through codeBindBl.Save and raises BindingsSaved.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ralraRex.CommonEx.Base;
using ralraRex.CommonEx.GoodsConcurrence;
using System.Windows.Forms;
using System.Linq;
using ExtRefSystemExport.BusinessObjects;
using ExtRefSystemExport.Server;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core.MetaGe;

namespace ExtRefSystemExport.Client
{
    public partial class EditBindsForm : Form
    {
        /// <summary>
        /// Business-logic objects that load the bind record, the external code list and the bind
        /// descriptions, and save the descriptions back.
        /// </summary>
        private readonly EXT_REF_SYSTEM_BINDS_BL bindBl = new EXT_REF_SYSTEM_BINDS_BL();
        private readonly EXT_REF_SYSTEM_CODES_BL codeBl = new EXT_REF_SYSTEM_CODES_BL();
        private readonly EXT_REF_SYSTEM_CODE_BINDINGS_BL codeBindBl = new EXT_REF_SYSTEM_CODE_BINDINGS_BL();

        /// <summary>
        /// Id of the bind record; Init sets it, and GetBindDescriptions and both Save calls use it.
        /// </summary>
        private Guid binds;
        /// <summary>
        /// Dictionary type from Init; GOODS alone enables the remainder filter and the CustomData
        /// column.
        /// </summary>
        private DictType dt;

        /// <summary>
        /// Every imported code for the bind's system and dictionary type. It feeds the word index,
        /// name lookup, auto-binding, and the import grid when its filter is empty.
        /// </summary>
        private List<EXT_REF_SYSTEM_CODES> codes = new List<EXT_REF_SYSTEM_CODES>();
        /// <summary>
        /// Full, unfiltered bind descriptions, and the list Save writes. Filtered views hold the
        /// same item references, so codes bound through a filtered grid land here.
        /// </summary>
        private List<BIND_DESCRIPTION_ITEM> dicts = new List<BIND_DESCRIPTION_ITEM>();

        /// <summary>
        /// Each dictionary-filter run takes a new id, and a background result is applied only while
        /// its id is still current. The codes counter is not used in this code.
        /// </summary>
        private readonly OperationCounter _dictOperationCounter = new OperationCounter();
        private readonly OperationCounter _codesOperationCounter = new OperationCounter();

        public EditBindsForm()
        {
            // Row changes in the dictionary grid drive the codes grid. Delete in either grid
            // removes selected codes, and formatting marks dictionary items that already have
            // codes.
            InitializeComponent();
            tecDictionary.BindingSource.CurrentChanged += OnDictsItemChanged;
            tecCodes.DataGridView.KeyDown += OnCodesKeyDown;
            tecDictionary.DataGridView.KeyDown += OnCodesKeyDown;
            tecDictionary.DataGridView.CellFormatting += OnDictionaryCellFormatting;
            tecImports.DataGridView.CellFormatting += OnImportsCellFormatting;
        }

        private void OnImportsCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
        }

        private void OnDictionaryCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Formatting can fire for header rows (index -1) or rows past the binding source,
            // which have no item behind them.
            if (e.RowIndex < 0 || e.RowIndex >= tecDictionary.BindingSource.Count) return;

            var bind = (BIND_DESCRIPTION_ITEM)tecDictionary.BindingSource[e.RowIndex];
            // An item with at least one bound code is drawn green, with the colours swapped when
            // the row is selected.
            if (bind.Codes.Count > 0)
            {
                e.CellStyle.BackColor = Color.LightGreen;
                e.CellStyle.ForeColor = Color.DarkGreen;
                e.CellStyle.SelectionForeColor = Color.LightGreen;
                e.CellStyle.SelectionBackColor = Color.DarkGreen;
            }
        }


        private void OnCodesKeyDown(object sender, KeyEventArgs e)
        {
            // Delete in the dictionary grid also removes the rows selected in the codes grid of
            // the current item. SuppressKeyPress stops the grid from handling the key itself.
            if (e.KeyData == Keys.Delete)
            {
                tsbDelCode_Click(tsbDelCode, EventArgs.Empty);
                e.SuppressKeyPress = true;
            }
        }


        public void Init(DictType dt, Guid binds)
        {
            this.dt = dt;
            Text = string.Format("Настройка сопоставлений для справочника {0}",
                new DictTypeDescription(dt));
            // The handler is detached while resetting the checkbox so that Init does not start a
            // dictionary filter run.
            chkRemain.Visible = dt == DictType.GOODS;
            
            chkRemain.CheckedChanged -= chkRemain_CheckedChanged;
            chkRemain.Checked = false;
            chkRemain.CheckedChanged += chkRemain_CheckedChanged;
            
            this.binds = binds;
            // If no bind record is found, codes, dicts and the word index keep their previous
            // contents.
            EXT_REF_SYSTEM_BINDS bind = bindBl.Load(binds);
            if (bind == null)
                return;

            codes = codeBl.GetList(bind.ID_EXT_REF_SYSTEM, bind.DictType);
            dicts = codeBindBl.GetBindDescriptions(binds, true);
            // The word index is built from codes, so it has to be rebuilt after codes is replaced.
            InitWordsCodes();
        }


        private void Syncronized(Control control, Action op)
        {
            // Results that arrive from the pool after the form is closed are dropped rather than
            // marshalled to a disposed control.
            if (control.Disposing || control.IsDisposed) return;

            // BeginInvoke queues op on the UI thread and returns at once, so op runs after the
            // caller has finished.
            if (control.InvokeRequired)
                control.BeginInvoke(op);
            else
                op.Invoke();
        }

        private void ApplyDictFilter()
        {
            var keys = Concurence.SplitIntoKeywords(tbDicts.Text);
            Func<string[], int, IEnumerable<BIND_DESCRIPTION_ITEM>> f = GetBindDescriptionItems;
            // Taking a new id makes every earlier run stale. The id goes both as the filter's
            // argument and as the callback state.
            int opId = _dictOperationCounter.Inc();

            // The grid is emptied and the text greyed until the background result is applied.
            tecDictionary.DataSource = null;
            tbDicts.ForeColor = Color.Gray;
            f.BeginInvoke(keys, opId, EndGetBindDescriptions, opId);
        }

        private IEnumerable<BIND_DESCRIPTION_ITEM> GetBindDescriptionItems(string[] ss, int opId)
        {
            // Every typed keyword must match some keyword of the item. A numeric keyword needs
            // exact equality, and any other matches a case-insensitive substring. For example, "12
            // asp" keeps an item with keywords "12" and "Aspirin", but not one with "123" in place
            // of "12".
            IEnumerable<BIND_DESCRIPTION_ITEM> res = dicts;
            if (ss.Length > 0)
                res = dicts.Where(d =>
                        {
                            //Если операция отменена нет смысла продолжать фильтрацию
                            if (opId != _dictOperationCounter.CurrentOpId)
                                throw new OperationCanceledException();
                            return ss.All(s =>
                                          {
                                              int i;
                                              if (int.TryParse(s, out i))
                                                  return d.Keywords.Any(k => k.Equals(s));
                                              return d.Keywords.Any(k => k.IndexOf(s, StringComparison.InvariantCultureIgnoreCase) >= 0);
                                          });
                        });

            if (chkRemain.Checked)
            {
                // Checkbox state is read on the background thread. Only GOODS items with non-empty
                // CustomData are kept.
                res = res.Where(d => chkRemain.Checked && dt == DictType.GOODS && !string.IsNullOrEmpty(d.CustomData));
            }
            if (chkUnbinded.Checked)
                res = res.Where(d => chkUnbinded.Checked && d.Codes.Count == 0);
            // Materialising here keeps enumeration, and with it the cancellation check, on the
            // background thread.
            return res.ToList();
        }

        private void EndGetBindDescriptions(IAsyncResult ar)
        {
            // The delegate is recovered from the AsyncResult because EndInvoke must be called on
            // the same delegate instance.
            var f = (Func<string[], int, IEnumerable<BIND_DESCRIPTION_ITEM>>)((System.Runtime.Remoting.Messaging.AsyncResult)ar).AsyncDelegate;
            int opId = (int)ar.AsyncState;
            //Операция была отменена, ничего не делаем
            if (_dictOperationCounter.CurrentOpId != opId)
                return;

            IEnumerable<BIND_DESCRIPTION_ITEM> ret;
            try
            {
                ret = f.EndInvoke(ar);
            }
            catch (OperationCanceledException)
            {
                return;
            }

            if (_dictOperationCounter.CurrentOpId != opId)
                return;

            Syncronized(this, () =>
            {
                // ApplyDictFilter also runs on the UI thread, so no newer run can begin between
                // this check and the assignment.
                if (_dictOperationCounter.CurrentOpId != opId)
                    return;

                tecDictionary.DataSource = ret;
                tbDicts.ForeColor = SystemColors.ControlText;
            });

        }

        private void OnDictsItemChanged(object sender, EventArgs e)
        {
            // Also called when the auto-copy checkbox toggles, so its effect shows at once.
            var bind = tecDictionary.BindingSource.Current as BIND_DESCRIPTION_ITEM;
            if (bind == null)
            {
                tecCodes.DataSource = null;
            }
            else
            {
                // Codes added by auto-binding have no Name yet, so names are filled in before the
                // codes grid shows them.
                UpdateCodes(bind.Codes);
                // The codes grid is bound to the item's own list, so adds and removes show up
                // after ResetBindings.
                tecCodes.DataSource = bind.Codes;
            }
            if (chkAutoCopyDictName.Checked)
            {
                if (bind == null)
                {
                    // With no current item the import grid is emptied rather than refiltered.
                    tecImports.DataSource = null;
                }
                else
                {
                    // Пришлось отписать TextChanged, после установки Text в ручную вдруг решил ре-инита.
                    tbImports.TextChanged -= tbImports_TextChanged;
                    // Setting Text raises TextChanged, which would run ApplyCodeFilter; the
                    // explicit call below runs it just once.
                    tbImports.Text = bind.Name;
                    tbImports.TextChanged += tbImports_TextChanged;
                    ApplyCodeFilter();
                }
            }
        }

        private void UpdateCodes(List<CodeString> bindedCodes)
        {
            foreach (var binded in bindedCodes)
            {
                EXT_REF_SYSTEM_CODES code;

                // Only missing names are looked up. The lookup matches CODE exactly and
                // case-sensitively, and a code that is not found gets an empty name, so it is not
                // looked up again.
                if (binded.Name == null)
                {
                    code = codes.Find(i => i.CODE.Equals(binded.Value));
                    binded.Name = code == null ? string.Empty : code.NAME;
                }
            }
        }

        private void bFindDicts_Click(object sender, EventArgs e)
        {
            ApplyDictFilter();
        }

        private void bFindImports_Click(object sender, EventArgs e)
        {
            ApplyCodeFilter();
        }

        private void tsbBind_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow g in tecDictionary.DataGridView.SelectedRows)
            {
                // Maps the grid row to its binding-source item by row index.
                int dIndex = tecDictionary.DataGridView.Rows.IndexOf(g);
                var bind = tecDictionary.BindingSource[dIndex] as BIND_DESCRIPTION_ITEM;
                if (bind == null) continue;

                // Every selected import code is bound to every selected dictionary item. For
                // example, 2 dictionary rows and 3 import rows give up to 6 additions.
                foreach (DataGridViewRow r in tecImports.DataGridView.SelectedRows)
                {
                    int index = tecImports.DataGridView.Rows.IndexOf(r);
                    var code = tecImports.BindingSource[index] as EXT_REF_SYSTEM_CODES;
                    if (code == null) continue;

                    // A code already bound to the item is skipped, compared case-insensitively.
                    CodeString exist = bind.Codes.Find(cs => cs.Value.Equals(code.CODE, StringComparison.OrdinalIgnoreCase));
                    if (exist != null) continue;

                    var newCode = new CodeString(code.CODE);
                    newCode.Name = code.NAME;
                    bind.Codes.Add(newCode);
                    // Repainting the row lets the green formatting appear for a newly bound item.
                    tecDictionary.DataGridView.InvalidateRow(dIndex);
                }
            }

            // The codes grid shows the current item's list, which may have just grown.
            tecCodes.BindingSource.ResetBindings(false);
        }

        private void tsbDelCode_Click(object sender, EventArgs e)
        {
            var currBind = tecDictionary.BindingSource.Current as BIND_DESCRIPTION_ITEM;
            if (currBind == null) return;

            // Items are collected first because each Remove shifts the indices that the
            // row-to-item lookup relies on.
            var currCodes = new List<CodeString>();
            foreach (DataGridViewRow codeRow in tecCodes.DataGridView.SelectedRows)
            {
                var index = tecCodes.DataGridView.Rows.IndexOf(codeRow);
                var currCode = tecCodes.BindingSource[index] as CodeString;
                if (currCode != null)
                {
                    currCodes.Add(currCode);
                }

            }

            foreach (var currCode in currCodes)
            {
                currBind.Codes.Remove(currCode);
            }

            tecCodes.BindingSource.ResetBindings(false);
            // Repaints the current dictionary row so it loses its green colour once its last code
            // is gone.
            tecDictionary.DataGridView.InvalidateRow(tecDictionary.BindingSource.Position);
        }

        private void bClose_Click(object sender, EventArgs e)
        {
            // Closing still passes through FormClosing, which asks whether to save.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Raised after every save, whether from the save button or from the closing prompt.
        /// </summary>
        public event EventHandler BindingsSaved;

        private void bSave_Click(object sender, EventArgs e)
        {
            // Writes every description, not just the filtered ones, and keeps the form open.
            codeBindBl.Save(dicts, binds);
            var h = BindingsSaved;
            if (h != null) h(this, EventArgs.Empty);
        }

        private void EditBindsForm_Load(object sender, EventArgs e)
        {
            tecDictionary.ContextMenuGrid.Items.Clear();
            // Multi-select with full-row selection is what the bind, delete and auto-bind handlers
            // read through SelectedRows.
            tecDictionary.DataGridView.MultiSelect = true;
            tecDictionary.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            tecDictionary.DataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
            // The CustomData column is shown, headed as remainder, only for the GOODS type.
            DataGridViewColumn column = tecDictionary.GetColumn("CustomData");
            if (column != null) 
            {
                column.HeaderText = dt == DictType.GOODS ? "Остаток" : string.Empty;
                column.Visible = dt == DictType.GOODS;
            }

            tecImports.ContextMenuGrid.Items.Clear();
            tecImports.DataGridView.MultiSelect = true;
            tecImports.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            tecImports.DataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;

            tecCodes.ContextMenuGrid.Items.Clear();
            tecCodes.DataGridView.MultiSelect = true;
            tecCodes.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            tecCodes.DataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;

            // Initial fill of both grids from the data loaded by Init.
            ApplyDictFilter();
            ApplyCodeFilter();
        }

        private void chkAutoCopyDictName_CheckedChanged(object sender, EventArgs e)
        {
            // Passes the current item through the row-change handler so the name is copied or the
            // grid cleared right away.
            OnDictsItemChanged(tecDictionary.BindingSource, e);
        }

        private void EditBindsForm_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview on the form lets F2 reach it before the focused control does.
            if (e.KeyData == Keys.F2)
            {
                tsbBind_Click(tsbBind, EventArgs.Empty);
                e.SuppressKeyPress = true;
            }
        }

        private void chkUnbinded_CheckedChanged(object sender, System.EventArgs e)
        {
            ApplyDictFilter();
        }

        private void chkRemain_CheckedChanged(object sender, System.EventArgs e)
        {
            ApplyDictFilter();
        }

        private void EditBindsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            var saveChanges = MessageBox.Show("Сохранить сопоставления?", "Вопрос", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            switch (saveChanges)
            {
                // Cancel keeps the form open and No closes it without saving. Yes, the default
                // branch, saves and raises BindingsSaved. Every close, the close button included,
                // shows this prompt.
                case DialogResult.Cancel:
                    e.Cancel = true;
                    return;
                case DialogResult.No:
                    break;
                default:
                    codeBindBl.Save(dicts, binds);
                    var h = BindingsSaved;
                    if (h != null) h(this, EventArgs.Empty);
                    break;
            }
        }

        private void bAutoBind_Click(object sender, System.EventArgs e)
        {
            // Works on the grid's current filtered list, not on all of dicts.
            IEnumerable<BIND_DESCRIPTION_ITEM> dictionaries = (IEnumerable<BIND_DESCRIPTION_ITEM>)tecDictionary.DataSource;
            // Если были отмечены ряды, то авто-привязка происходит только для них.
            if (tecDictionary.DataGridView.SelectedRows.Count > 1)
            {
                dictionaries = new List<BIND_DESCRIPTION_ITEM>();
                foreach (DataGridViewRow selectedRow in tecDictionary.DataGridView.SelectedRows)
                {
                    BIND_DESCRIPTION_ITEM bindItem = (BIND_DESCRIPTION_ITEM)selectedRow.DataBoundItem;
                    ((List<BIND_DESCRIPTION_ITEM>)dictionaries).Add(bindItem);
                }
                // The collected selection is reversed before it is passed to the binder.
                dictionaries = ((List<BIND_DESCRIPTION_ITEM>)dictionaries).Reverse<BIND_DESCRIPTION_ITEM>();
            }

            AutoBinder ab = new AutoBinder(dictionaries, codes);
            using (AutoBindResultForm frm = new AutoBindResultForm(ab))
            {
                if (frm.ShowDialog() != DialogResult.OK)
                    return;

                foreach (AutoBindedCodes result in frm.List)
                {
                    if (result.IsChecked)
                        result.BindDescriptionItem.Codes.Add(new CodeString(result.Code));
                }
            }

            // Refreshes the dictionary grid so newly bound items are drawn green.
            tecDictionary.BindingSource.ResetBindings(false);
        }

        private void tbImports_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Enter)
            {
                // Enter reruns the filter on demand, and SuppressKeyPress keeps the key from going
                // on to the text box.
                e.SuppressKeyPress = true;
                ApplyCodeFilter();
            }
        }

        private void tbDicts_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Enter)
            {
                e.SuppressKeyPress = true;
                ApplyDictFilter();
            }
        }

        private void tbImports_TextChanged(object sender, EventArgs e)
        {
            // The filter also reruns on each text change, so typing refilters on every keystroke.
            ApplyCodeFilter();
        }

        private void tbDicts_TextChanged(object sender, EventArgs e)
        {
            // Each keystroke starts a new dictionary run and makes the previous one stale through
            // the counter.
            ApplyDictFilter();
        }

        /// <summary>
        /// Maps each lower-cased word of a code name to the codes whose names contain it. A word
        /// repeated in one name adds that code twice.
        /// </summary>
        private readonly Dictionary<string, List<EXT_REF_SYSTEM_CODES>> m_WordsCodes = new Dictionary<string, List<EXT_REF_SYSTEM_CODES>>();


        /// <summary>
        /// ". " splits but a lone "." does not, so decimals stay whole. "Aspirin (tab.) 0,5"
        /// becomes "aspirin", "tab." and "0.5".
        /// </summary>
        private readonly string[] m_WordDelimiters = { " ", ". ", "(", ")", "/", "*" };

        private void InitWordsCodes()
        {
            m_WordsCodes.Clear();
            foreach (EXT_REF_SYSTEM_CODES code in codes)
            {
                string[] words = NormStringAndSplit(code.NAME);
                // Codes without a name get no index entries and can only appear through an empty
                // import filter.
                if (words == null) continue;
                foreach (string word in words)
                {
                    if (!m_WordsCodes.ContainsKey(word))
                        m_WordsCodes.Add(word, new List<EXT_REF_SYSTEM_CODES>());
                    m_WordsCodes[word].Add(code);
                }
            }
        }

        private string[] NormStringAndSplit(string s)
        {
            if (s == null)
                return null;
            // Commas become dots before splitting, so "0,5" and "0.5" index the same way.
            return s.ToLower().Replace(",", ".").Split(m_WordDelimiters, StringSplitOptions.RemoveEmptyEntries);
        }

        private void ApplyCodeFilter()
        {
            List<EXT_REF_SYSTEM_CODES> goodCodes = new List<EXT_REF_SYSTEM_CODES>();
            // Whitespace-only or empty text yields no keys, and the full code list is shown.
            string[] keys = NormStringAndSplit(tbImports.Text);
            bool first = false;
            foreach (string key in keys)
            {
                var keyCodes = new Dictionary<int, EXT_REF_SYSTEM_CODES>();
                foreach (KeyValuePair<string, List<EXT_REF_SYSTEM_CODES>> keyValuePair in m_WordsCodes)
                {
                    // A key matches any indexed word containing it, and both are lower-cased, so
                    // "asp" finds "aspirin".
                    if (!keyValuePair.Key.Contains(key)) continue;
                    foreach (EXT_REF_SYSTEM_CODES code in keyValuePair.Value)
                    {
                        // Codes are deduplicated by hash code, so two codes with equal hashes
                        // count as one.
                        int hashCode = code.GetHashCode();
                        if (!keyCodes.ContainsKey(hashCode))
                            keyCodes.Add(hashCode, code);
                    }
                }
                // The first key with matches seeds the result, and later keys intersect with it.
                // Keys with no matches are ignored.
                if ((keyCodes.Count > 0) && !first)
                {
                    goodCodes.AddRange(keyCodes.Values);
                    first = true;
                }
                else if (keyCodes.Count > 0)
                {
                    var dd = new Dictionary<int, EXT_REF_SYSTEM_CODES>();
                    foreach (var cd in goodCodes)
                    {
                        int cdc = cd.GetHashCode();
                        if (keyCodes.ContainsKey(cdc) && !dd.ContainsKey(cdc))
                            dd.Add(cdc, cd);
                    }
                    // An intersection that would be empty leaves the result unchanged. For "asp
                    // 500 xyz" with asp matching A and B, and 500 matching B and C, the result is
                    // B; xyz matches nothing and is ignored.
                    if (dd.Count > 0)
                        goodCodes.RemoveAll(d => !dd.ContainsKey(d.GetHashCode()));
                }
            }
            // When every key matches nothing, goodCodes is empty and so is the grid.
            tecImports.DataSource = keys.Length == 0 ? codes : goodCodes;
        }

        /// <summary>
        /// A plain counter. Inc is called from ApplyDictFilter, and the background filter and its
        /// callback read CurrentOpId.
        /// </summary>
        private class OperationCounter
        {
            private int _opId;

            public int CurrentOpId { get { return _opId; } }

            public int Inc()
            {
                _opId++;
                return _opId;
            }
        }
    }
}
