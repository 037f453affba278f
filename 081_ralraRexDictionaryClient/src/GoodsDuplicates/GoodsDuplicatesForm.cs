/*
 * Finds goods records that look like duplicates and lets the user merge them. UpdateView reads the
 * filter controls, has the controller load candidate goods, and scores each one against every
 * other item from the same producer with the chosen similarity algorithm. Items with matches fill
 * the upper grid, and the lower grid shows the matches of the current upper row. When the user
 * ticks a duplicate, Process keeps the IsEtalon, IsDuplicate and IsBlocked flags consistent across
 * all lists; Save then collapses each ticked duplicate into its etalon through the controller and
 * reloads. All of this works on the GoodsComparer passed to Object2Control, so that call must come
 * before any search, save or close.
 */
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Controls;
using ralraRex.Controls;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Core.MetaGe;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.Dictionary.Client.GoodsDuplicates
{
    /// <summary>
    /// Форма поиска дубликатов
    /// </summary>
    public partial class GoodsDuplicatesForm : BaseForm, IBaseFormMethods
    {
        /// <summary>
        /// Информация о алгоритме Левенштейна
        /// </summary>
        private const string _LevensteinInfo = "Данный алгоритм рекомендуется применять для номенклатуры, у которой очень длинные наименования.";
        /// <summary>
        /// Информация о алгоритме Джаро-Винклера
        /// </summary>
        private const string _JaroWinklerInfo = "Данный алгоритм рекомендуется применять для номенклатуры, у которой короткие и длинные наименования, состоящие из нескольких слов.";
        /// <summary>
        /// Сравниватель номенклатуры
        /// </summary>
        private GoodsComparer _comparer;

        /// <summary>
        /// Конструктор класса
        /// </summary>
        public GoodsDuplicatesForm()
            : base()
        {
            InitializeComponent();
            // Matches the designer default, where the Jaro-Winkler button starts checked and its
            // CheckedChanged handler has not yet run.
            DescriptionLabel.Text = GoodsDuplicatesForm._JaroWinklerInfo;

            // Full-row selection lets a click anywhere in a row move BindingSource.Current, which
            // the edit and refresh handlers rely on.
            gridDuplicates.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            gridEtalons.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

            gridEtalons.DataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
            gridDuplicates.DataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;

            // Removes the grids' standard menus; the Load handlers below also clear their
            // ContextMenuGrid items.
            this.gridEtalons.ContextMenu = null;
            this.gridDuplicates.ContextMenu = null;

            // Changing the current etalon row rebuilds the duplicates grid through
            // RefreshDuplicates. Begin/end edit on the duplicates grid guard and propagate the
            // user's ticks.
            gridEtalons.BindingSource.PositionChanged += EtalonPositionChanged;
            gridDuplicates.DataGridView.CellBeginEdit += DuplicatesCellBeginEdit;
            gridDuplicates.DataGridView.CellEndEdit += DuplicatesCellEndEdit;

            gridEtalons.DataGridView.CellFormatting += EtalonsCellFormatting;
            gridDuplicates.DataGridView.CellFormatting += DuplicatesCellFormatting;

            // Puts the cursor in the name filter, whose Enter key starts a search.
            this.ActiveControl = txtName;
        }

        #region IBaseFormMethods Members

        /// <summary>
        /// Возвращает True так как проверка не требуется
        /// </summary>
        /// <param name="editObject">Объект для валидации</param>
        /// <returns></returns>
        public bool ValidateObject(IBusinessObject editObject)
        {
            // No check is done here, so the base form never rejects the object.
            return true;
        }

        /// <summary>
        /// Биндинг из представления в модель
        /// </summary>
        /// <param name="editObject">Объект для работы</param>
        public void Control2Object(IBusinessObject editObject) { }


        /// <summary>
        /// Тип документа
        /// </summary>
        public string DocumentType
        {
            get { return "Определение дублей номенклатуры"; }
        }

        /// <summary>
        /// Биндинг из модели в представление
        /// </summary>
        /// <param name="editObject">Объект для редактирования</param>
        public void Object2Control(IBusinessObject editObject)
        {
            // The as-cast leaves _comparer null for any other object type, and UpdateView, Save
            // and the FormClosing handler would then fail when they dereference it.
            _comparer = editObject as GoodsComparer;
        }


        /// <summary>
        /// Настройка состояния контролов
        /// </summary>
        /// <param name="canModify"></param>
        public void SetControlsState(bool canModify)
        {

        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Заполняет список потенциальными дубликатами
        /// </summary>
        private void UpdateView()
        {
            // Every filter setting is copied to a local first, so the work delegate below uses a
            // snapshot taken before the dialog opens rather than the live controls.
            string filter = txtName.Text;
            long idProducer = mpdProducer.Id;
            bool useContains = chkUseContains.Checked;
            bool useInLot = chkUseInLots.Checked;
            bool useSortChars = chkSortChars.Checked;
            decimal percentMatch = numericPercent.Value;

            // An empty name is rejected before anything is cleared, so the current results stay on
            // screen.
            if (filter.Length == 0)
            {
                MessageBox.Show("Необходимо указать хотя бы один символ.", "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Information);
                txtName.Focus();
                return;
            }

            // Both algorithms share the AlgorithmProcessDelegate signature and return a decimal
            // score that is compared directly with the percent field, for example a score of 85
            // against the default threshold of 80.
            AlgorithmProcessDelegate algorithm;
            if (LevensteinButton.Checked)
                algorithm = SimilarityAlgorithm.LevenshteinSimilarity;
            else
                algorithm = SimilarityAlgorithm.JaroWinklerSimilarity;

            // The selected row is remembered before the list is cleared, so the same goods can be
            // selected again by IdGoods once the new results arrive.
            EtalonGoods position = gridEtalons.BindingSource.Current as EtalonGoods;

            // The shared list is emptied and the grid rebound at once, so the grid shows no stale
            // rows while the new data is prepared.
            _comparer.Etalons.Clear();
            gridEtalons.BindingSource.ResetBindings(false);

            using (ProgressDialog dialog = new ProgressDialog())
            {
                dialog.Init("ПОДГОТОВКА ДАННЫХ", false);
                dialog.DoWork += (work, args) =>
                {
                    GoodsDuplicatesController controller = (GoodsDuplicatesController)this._controller;
                    // allEtalons is the full loaded set and is the pool every candidate is scored
                    // against, even when the lot filter below narrows which items get searched.
                    List<EtalonGoods> allEtalons = controller.LoadEtalons(filter, idProducer, useContains);

                    List<EtalonGoods> etalons = new List<EtalonGoods>();
                    //Отбираем из полного списка только товары, которые есть в партии
                    if (useInLot)
                        etalons.AddRange(allEtalons.FindAll(x => x.IsInLot));
                    else
                        etalons.AddRange(allEtalons);

                    //По алгоритму заполняем список потенциальных дубликатов для каждого товара
                    foreach (EtalonGoods etalon in etalons)
                    {
                        // Only items from the same producer count as candidates, and the item
                        // itself is excluded by IdGoods. A pair A/B can therefore show up twice,
                        // once under A and once under B.
                        List<EtalonGoods> others = allEtalons.FindAll(
                            x => x.IdGoods != etalon.IdGoods && x.IdProducer == etalon.IdProducer);
                        foreach (EtalonGoods other in others)
                        {
                            // With extended search both sides use SortCharsName; otherwise both
                            // use ExName. The two forms are never mixed in one comparison.
                            decimal percent = algorithm(useSortChars ? etalon.SortCharsName : etalon.ExName,
                                useSortChars ? other.SortCharsName : other.ExName);
                            // The threshold is inclusive: with 80 in the percent field, a score of
                            // 80 is kept and 79.9 is dropped.
                            if (percent >= percentMatch)
                            {
                                DuplicateGoods dup = other.Clone() as DuplicateGoods;
                                dup.Percent = percent;
                                // A duplicate is pre-marked as recommended only for an exact score
                                // of 100 when the searched item exists in a lot and the match does
                                // not.
                                if (percent == 100 && etalon.IsInLot && !dup.IsInLot)
                                    dup.RecomendedDuplicate = true;
                                etalon.Duplicates.Add(dup);
                            }
                        }
                    }
                    //Оставляем в списке только те товары, что имеют потенциальные дубли
                    _comparer.Etalons.AddRange(etalons.FindAll(x => x.Duplicates.Count > 0));
                };
                dialog.ShowDialog();
            }

            // The grid is rebound to the refilled list after the dialog closes. The rows are then
            // those items that got at least one match.
            gridEtalons.DataSource = _comparer.Etalons;
            if (position != null)
            {
                // FindIndex returns -1 when the previously selected goods no longer has matches
                // under the new settings.
                int pos = _comparer.Etalons.FindIndex(x => x.IdGoods == position.IdGoods);
                gridEtalons.BindingSource.Position = pos;
            }

            // Called explicitly because rebinding may not raise PositionChanged, and the lower
            // grid would otherwise still show the old match list.
            RefreshDuplicates();
        }

        /// <summary>
        /// Свертка номенклатуры
        /// </summary>
        /// <returns></returns>
        protected override bool Save()
        {
            // Only items ticked as etalons take part. With none, the method returns before any
            // prompt.
            List<EtalonGoods> etalons = _comparer.Etalons.FindAll(x => x.IsEtalon);
            if (etalons.Count == 0)
                return false;

            // The default button is No, so pressing Enter does not start the merge.
            DialogResult result = MessageBox.Show("Вы действительно хотите запустить процедуру свертки?", "Вопрос",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            if (result == DialogResult.No)
                return false;

            GoodsDuplicatesController controller = (GoodsDuplicatesController)this._controller;
            using (ProgressDialog dialog = new ProgressDialog())
            {
                dialog.Init("СОХРАНЕНИЕ ДАННЫХ", false);
                dialog.DoWork += (work, args) =>
                {
                    foreach (EtalonGoods etalon in etalons)
                    {
                        List<DuplicateGoods> duplicates = etalon.Duplicates.FindAll(x => x.IsDuplicate);
                        foreach (DuplicateGoods duplicate in duplicates)
                        {
                            // The duplicate id goes first and the etalon id second; each ticked
                            // duplicate is collapsed into the etalon it was ticked under.
                            controller.CollapseGoods(duplicate.IdGoods, etalon.IdGoods);
                        }
                    }
                };
                dialog.ShowDialog();
            }

            // Reloads with the same filter so merged goods disappear from the lists. If the name
            // box was emptied in the meantime, UpdateView only shows its warning.
            this.UpdateView();

            // Returns false in every path; the refresh above is what updates the screen.
            return false;
        }

        #endregion

        #region Events

        /// <summary>
        /// Обновляет видимые варианты дубликатов
        /// </summary>
        private void RefreshDuplicates()
        {
            // A row already chosen as someone's duplicate shows no match list. This way it cannot
            // also serve as an etalon for other goods.
            EtalonGoods current = gridEtalons.BindingSource.Current as EtalonGoods;
            if (current != null)
            {
                if(!current.IsDuplicate)
                    gridDuplicates.DataSource = current.Duplicates;
                else
                    ClearDuplicate();
            }
            else
                ClearDuplicate();
        }

        /// <summary>
        /// Очищает список дубликатов
        /// </summary>
        private void ClearDuplicate()
        {
            // Binds the Duplicates list of a newly built EtalonGoods rather than null, so the grid
            // keeps a list-typed data source.
            EtalonGoods etalon = new EtalonGoods();
            gridDuplicates.DataSource = etalon.Duplicates;
        }

        /// <summary>
        /// Форматирует дубликаты
        /// </summary>
        /// <param name="sender">Отправитель</param>
        /// <param name="e">Аргументы события</param>
        private void DuplicatesCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // A negative column index is the row header, which has no named column to check.
            if (e.ColumnIndex < 0)
                return;

            DataGridView grid = (DataGridView)sender;
            // Greys the whole row when the IsBlocked cell is formatted and sets it back to black
            // otherwise, so a row can return to normal after being unblocked.
            if (grid.Columns[e.ColumnIndex].Name == "IsBlocked")
            {
                bool val = (bool)e.Value;
                if (val)
                    grid.Rows[e.RowIndex].DefaultCellStyle.ForeColor = Color.Gray;
                else
                    grid.Rows[e.RowIndex].DefaultCellStyle.ForeColor = Color.Black;
            }
            // The current cell gets its normal colours as selection colours, so the focused cell
            // does not show the selection highlight and the red or grey text stays visible.
            DataGridViewCell cell = grid.CurrentCell;
            if (cell == null)
                return;
            if (grid.RowTemplate.HeaderCell.ColumnIndex == e.ColumnIndex)
                return;
            if (cell.RowIndex == e.RowIndex && cell.ColumnIndex == e.ColumnIndex)
            {
                e.CellStyle.SelectionForeColor = e.CellStyle.ForeColor;
                e.CellStyle.SelectionBackColor = e.CellStyle.BackColor;
            }
        }

        /// <summary>
        /// Форматирует список эталонного товара
        /// </summary>
        /// <param name="sender">Отправитель</param>
        /// <param name="e">Аргументы события</param>
        private void EtalonsCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex < 0)
                return;

            DataGridView grid = (DataGridView)sender;

            // Grey marks goods already ticked as someone's duplicate, and red marks goods chosen
            // as an etalon. A row that is both ends up with the colour from whichever column is
            // formatted last.
            if (grid.Columns[e.ColumnIndex].Name == "IsDuplicate")
            {
                if ((bool)e.Value)
                    grid.Rows[e.RowIndex].DefaultCellStyle.ForeColor = Color.Gray;
            }
            // Unlike the duplicates grid, this handler only sets colours and never resets them to
            // black.
            if (grid.Columns[e.ColumnIndex].Name == "IsEtalon")
            {
                if ((bool)e.Value)
                    grid.Rows[e.RowIndex].DefaultCellStyle.ForeColor = Color.Red;
            }
            DataGridViewCell cell = grid.CurrentCell;
            if (cell == null)
                return;
            if (grid.RowTemplate.HeaderCell.ColumnIndex == e.ColumnIndex)
                return;
            if (cell.RowIndex == e.RowIndex && cell.ColumnIndex == e.ColumnIndex)
            {
                e.CellStyle.SelectionForeColor = e.CellStyle.ForeColor;
                e.CellStyle.SelectionBackColor = e.CellStyle.BackColor;
            }
        }

        /// <summary>
        /// Проверяет доступность дубликата
        /// </summary>
        /// <param name="sender">Отправитель</param>
        /// <param name="e">Аргументы события</param>
        private void DuplicatesCellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Both current items are read after the edit is committed. The ticked duplicate is the
            // current row of the lower grid, and its etalon is the current row of the upper grid.
            EtalonGoods etalon = gridEtalons.BindingSource.Current as EtalonGoods;
            DuplicateGoods duplicate = gridDuplicates.BindingSource.Current as DuplicateGoods;
            if (etalon != null && duplicate != null)
            {
                //Для больших объемов рекомендуется делать в фоновом режиме
                if (_comparer.Etalons.Count > 1000)
                {
                    // Up to 1000 loaded items are processed directly; at 1001 or more the same
                    // Process call runs through a progress dialog.
                    using (ProgressDialog dialog = new ProgressDialog())
                    {
                        dialog.Init("ОБРАБОТКА ДАННЫХ", false);
                        dialog.DoWork += (work, args) =>
                        {
                            Process(etalon, duplicate);
                        };
                        dialog.ShowDialog();
                    }
                }
                else
                    Process(etalon, duplicate);

                // The flags changed on objects in both lists, so both bindings are reset and both
                // grids repainted to show the new colours and blocked states.
                gridDuplicates.BindingSource.ResetCurrentItem();
                gridEtalons.BindingSource.ResetBindings(false);
                gridEtalons.DataGridView.Refresh();
                gridDuplicates.DataGridView.Refresh();
            }
        }

        /// <summary>
        /// Проверяет доступность эталонов которые используются как дубликаты
        /// </summary>
        /// <param name="etalon"></param>
        /// <param name="duplicate"></param>
        private void Process(EtalonGoods etalon, DuplicateGoods duplicate)
        {
            // The ticked goods may itself be an item in the upper list. Its IsDuplicate follows
            // the tick, which greys that row and hides its own matches.
            EtalonGoods ed = _comparer.Etalons.Find(x => x.IdGoods == duplicate.IdGoods);
            if (ed != null)
                ed.IsDuplicate = duplicate.IsDuplicate;
            // An item is an etalon while at least one of its matches is ticked. Unticking the last
            // one clears the etalon flag.
            List<DuplicateGoods> duplicates = etalon.Duplicates.FindAll(x => x.IsDuplicate);
            etalon.IsEtalon = duplicates.Count > 0;
            // Blocks every occurrence in every list of the ticked goods and of the etalon.
            // Example: etalon A, tick B. B becomes blocked in all lists, including A's own list,
            // and A becomes blocked wherever it appears as a match.
            foreach (EtalonGoods eg in _comparer.Etalons)
            {
                foreach (DuplicateGoods dg in eg.Duplicates)
                {
                    if (dg.IdGoods == duplicate.IdGoods)
                        dg.IsBlocked = duplicate.IsDuplicate;
                    if (dg.IdGoods == etalon.IdGoods)
                        dg.IsBlocked = etalon.IsEtalon;
                }
            }
        }

        /// <summary>
        /// Блокирует редактирование товара дубликата если он вабран в качестве эталона
        /// </summary>
        /// <param name="sender">Отправитель</param>
        /// <param name="e">Аргументы события</param>
        private void DuplicatesCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            EtalonGoods etalon = gridEtalons.BindingSource.Current as EtalonGoods;
            DuplicateGoods duplicate = gridDuplicates.BindingSource.Current as DuplicateGoods;
            // A blocked entry cannot be edited unless it is itself ticked. Because of that
            // exception, the B from the example above can still be unticked under A even though
            // Process blocked it there too.
            if (etalon != null && duplicate != null && duplicate.IsBlocked && !duplicate.IsDuplicate)
                e.Cancel = true;
        }

        /// <summary>
        /// Обновляет данные при смене позиции
        /// </summary>
        /// <param name="sender">Отправитель</param>
        /// <param name="e">Аргументы события</param>
        private void EtalonPositionChanged(object sender, EventArgs e)
        {
            RefreshDuplicates();
        }

        /// <summary>
        /// Применяет фильтры
        /// </summary>
        /// <param name="sender">Отправитель</param>
        /// <param name="e">Аргументы события</param>
        private void UpdateButton_Click(object sender, EventArgs e)
        {
            UpdateView();
        }

        /// <summary>
        /// Поиск по нажатию Enter
        /// </summary>
        /// <param name="sender">Отправитель</param>
        /// <param name="e">Аргументы события</param>
        private void txtName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                this.UpdateView();
        }

        /// <summary>
        /// Поиск по нажатию Enter
        /// </summary>
        /// <param name="sender">Отправитель</param>
        /// <param name="e">Аргументы события</param>
        private void numericPercent_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                this.UpdateView();
        }

        /// <summary>
        /// Очищает список стандартных кнопок на гриде
        /// </summary>
        /// <param name="sender">Отправитель</param>
        /// <param name="e">Аргументы</param>
        private void gridEtalons_Load(object sender, EventArgs e)
        {
            // Runs on the grid's Load event, after the control has built its menu, so the standard
            // items are removed once they exist.
            gridEtalons.ContextMenuGrid.Items.Clear();
        }

        /// <summary>
        /// Очищает список стандартных кнопок на гриде
        /// </summary>
        /// <param name="sender">Отправитель</param>
        /// <param name="e">Аргументы</param>
        private void gridDuplicates_Load(object sender, EventArgs e)
        {
            gridDuplicates.ContextMenuGrid.Items.Clear();
        }
        #endregion

        #region Algoritm

        /// <summary>
        /// Обновляет описание по нажатию
        /// </summary>
        /// <param name="sender">Отправитель</param>
        /// <param name="e">Аргументы события</param>
        private void LevensteinButton_CheckedChanged(object sender, EventArgs e)
        {
            // Runs when the button is checked and also when it is unchecked, so the label text
            // depends on which of the two handlers runs last.
            DescriptionLabel.Text = GoodsDuplicatesForm._LevensteinInfo;
        }

        /// <summary>
        /// Обновляет описание по нажатию
        /// </summary>
        /// <param name="sender">Отправитель</param>
        /// <param name="e">Аргументы события</param>
        private void JaroWinklerButton_CheckedChanged(object sender, EventArgs e)
        {
            DescriptionLabel.Text = GoodsDuplicatesForm._JaroWinklerInfo;
        }

        #endregion

        /// <summary>
        /// Предупреждает закрытие формы если существуют не сохраненные данные
        /// </summary>
        /// <param name="sender">Отправитель</param>
        /// <param name="e">Аргументы события</param>
        private void GoodsDuplicatesForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Ticked etalons are the only unsaved state. Answering No or accepting the default
            // button keeps the form open.
            List<EtalonGoods> etalons = _comparer.Etalons.FindAll(x => x.IsEtalon);
            if (etalons.Count > 0)
            {
                DialogResult result = MessageBox.Show("На форме имеются не сохраненные данные.\nПродолжить закрытие формы?", "Внимание",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (result == DialogResult.No)
                    e.Cancel = true;
            }
        }
    }
}
