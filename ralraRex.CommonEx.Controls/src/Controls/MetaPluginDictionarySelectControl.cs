using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.CommonEx.Controls
{
    /// <summary>
    /// Поле выбора строки справочника - формы плагина PluginMnemocode: кнопка (F4, Enter) открывает
    /// форму в режиме выбора, выбранная строка становится значением (Value, Id, Guid, Code).
    /// Набранный текст ищется в строках справочника по ELikeTextOption: одна найденная строка
    /// выбирается сразу, иначе открывается форма. Перед открытием формы поднимается
    /// BeforePluginShow (параметры отбора), перед сменой значения - ValueChanging (можно отменить).
    /// </summary>
    public class MetaPluginDictionarySelectControl : DictionarySelectControl
    {
        private string pluginMnemocode;
        private PluginFormView pluginForm;

        public MetaPluginDictionarySelectControl()
        {
            FocusAfterSelectEntity = true;
            textBox.Validating += TextBoxValidating;
        }

        /// <summary>
        /// Перед открытием формы справочника; Cancel не даёт её открыть.
        /// </summary>
        public event CancelEventHandler BeforePluginShow;

        /// <summary>
        /// Пользователь выбрал значение в справочнике (или набранным текстом).
        /// </summary>
        public event EventHandler ValueChangedByUser;

        /// <summary>
        /// Значение вот-вот сменится; Cancel оставляет прежнее.
        /// </summary>
        public event ValueChangingEventHandler ValueChanging;

        /// <summary>
        /// Значение сменилось.
        /// </summary>
        public new event EventHandler ValueChanged;

        /// <summary>
        /// Код формы плагина справочника.
        /// </summary>
        public virtual string PluginMnemocode
        {
            get { return pluginMnemocode; }
            set
            {
                if (pluginMnemocode == value)
                    return;
                pluginMnemocode = value;
                DisposePluginForm();
            }
        }

        /// <summary>
        /// При уходе из поля набранный текст без выбранного значения стирается (иначе в поле
        /// возвращается текст значения).
        /// </summary>
        [DefaultValue(false)]
        public bool ClearTextOnValidatingIfValueIsEmpty { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new DataRowItem Value
        {
            get { return _selectedItem; }
            set { SetValue(value); }
        }

        [Browsable(false)]
        public virtual bool ValueIsEmpty
        {
            get { return ValueIsNullOrEmpty(_selectedItem); }
        }

        /// <summary>
        /// Нет значения: строки нет или у неё нет ни ключа, ни Guid, ни кода.
        /// </summary>
        public static bool ValueIsNullOrEmpty(DataRowItem value)
        {
            return value == null || (value.Id == 0 && value.Guid == Guid.Empty && string.IsNullOrEmpty(value.Code));
        }

        /// <summary>
        /// Ключ выбранной строки; присвоение выбирает строку справочника с этим ключом (0 - очищает).
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public long Id
        {
            get { return _selectedItem == null ? 0 : _selectedItem.Id; }
            set
            {
                if (value == 0)
                    SetValue(null);
                else if (value != Id)
                    SetValue(LoadItem(grid => grid.LoadRowById(value)));
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Guid Guid
        {
            get { return _selectedItem == null ? Guid.Empty : _selectedItem.Guid; }
            set
            {
                if (value == Guid.Empty)
                    SetValue(null);
                else if (value != Guid)
                    SetValue(LoadItem(grid => grid.LoadRowByGuid(value)));
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Code
        {
            get { return _selectedItem == null ? null : _selectedItem.Code; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    SetValue(null);
                else if (value != Code)
                    SetValue(LoadItem(grid => FindRows(grid, r => string.Equals(grid.RowCode(r), value, StringComparison.OrdinalIgnoreCase)).Find(r => true)));
            }
        }

        /// <summary>
        /// Форма плагина справочника (создаётся при первом обращении и служит, пока не сменится
        /// PluginMnemocode).
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PluginFormView PluginForm
        {
            get
            {
                if (pluginForm == null || pluginForm.IsDisposed)
                {
                    if (string.IsNullOrEmpty(PluginMnemocode))
                        throw new InvalidOperationException(string.Format("У поля {0} не задан справочник (PluginMnemocode)", Name));
                    pluginForm = GetPluginForm();
                }
                return pluginForm;
            }
        }

        protected virtual PluginFormView GetPluginForm()
        {
            return AppManager.GetPluginView(PluginMnemocode);
        }

        /// <summary>
        /// Значение из строки справочника; null - строки нет.
        /// </summary>
        protected virtual DataRowItem MakeDataRowItem(IGridController gridController, DataRow row)
        {
            return row == null ? null : new DataRowItem(gridController, row);
        }

        /// <summary>
        /// Спрашивает подписчиков ValueChanging; true - смена отменена.
        /// </summary>
        protected virtual bool OnCancelValueChanging(DataRowItem value)
        {
            ValueChangingCancelEventArgs args = new ValueChangingCancelEventArgs(value);
            if (ValueChanging != null)
                ValueChanging(this, args);
            return args.Cancel;
        }

        /// <summary>
        /// Поднимает BeforePluginShow; false - форму не открывать.
        /// </summary>
        protected virtual bool OnBeforePluginShow()
        {
            CancelEventArgs args = new CancelEventArgs();
            if (BeforePluginShow != null)
                BeforePluginShow(this, args);
            return !args.Cancel;
        }

        protected virtual void OnValueChanged(EventArgs e)
        {
            base.ValueChanged();
            if (ValueChanged != null)
                ValueChanged(this, e);
        }

        /// <summary>
        /// Ставит значение, если ValueChanging его не отменил; false - отменено.
        /// </summary>
        public bool SetValue(DataRowItem value)
        {
            if (SameItem(value, _selectedItem))
            {
                _selectedItem = value;
                ShowSelectedText();
                return true;
            }
            if (OnCancelValueChanging(value))
            {
                ShowSelectedText();
                return false;
            }
            _selectedItem = value;
            OnValueChanged(EventArgs.Empty);
            return true;
        }

        private static bool SameItem(DataRowItem a, DataRowItem b)
        {
            if (a == null || b == null)
                return a == b;
            return a.Id == b.Id && a.Guid == b.Guid && a.Code == b.Code;
        }

        public override void ClearData()
        {
            SetValue(null);
        }

        /// <summary>Очищает значение (как ClearData).</summary>
        public void Clear()
        {
            ClearData();
        }

        private DataRowItem LoadItem(Func<IGridController, DataRow> find)
        {
            IGridController grid = PluginForm.Grid(0);
            return MakeDataRowItem(grid, find(grid));
        }

        private static List<DataRow> FindRows(IGridController grid, Predicate<DataRow> match)
        {
            grid.RefreshData();
            List<DataRow> rows = new List<DataRow>();
            if (grid.DataSource != null)
            {
                foreach (DataRow row in grid.DataSource.Rows)
                {
                    if (row.RowState != DataRowState.Deleted && match(row))
                        rows.Add(row);
                }
            }
            return rows;
        }

        /// <summary>
        /// Подходит ли текст строки справочника под набранный текст по ELikeTextOption (без учёта
        /// регистра).
        /// </summary>
        public static bool TextMatches(string rowText, string text, ELikeTextOption option)
        {
            rowText = rowText ?? string.Empty;
            text = text ?? string.Empty;
            switch (option)
            {
                case ELikeTextOption.StartWith:
                    return rowText.StartsWith(text, StringComparison.OrdinalIgnoreCase);
                case ELikeTextOption.EndWith:
                    return rowText.EndsWith(text, StringComparison.OrdinalIgnoreCase);
                case ELikeTextOption.Both:
                    return rowText.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0;
                default:
                    return string.Equals(rowText, text, StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// Открывает форму справочника для выбора строки; выбранная строка становится значением.
        /// </summary>
        protected override void SelectEntity()
        {
            PluginFormView form = PluginForm;
            if (!OnBeforePluginShow())
                return;
            FocusRowByValue(form);
            ShowForm(form);
        }

        /// <summary>
        /// Ищет набранный текст в справочнике: одна строка выбирается сразу, иначе открывается
        /// форма на первой подходящей строке.
        /// </summary>
        protected override void SearchText()
        {
            string text = Text.Trim();
            PluginFormView form = PluginForm;
            if (!OnBeforePluginShow())
                return;
            IGridController grid = form.Grid(0);
            List<DataRow> rows = FindRows(grid, r => TextMatches(grid.RowText(r), text, ELikeTextOption)
                                                     || string.Equals(grid.RowCode(r), text, StringComparison.OrdinalIgnoreCase));
            if (rows.Count == 1)
            {
                if (SetValue(MakeDataRowItem(grid, rows[0])))
                    AfterSelect();
                return;
            }
            if (rows.Count > 1)
                grid.SelectRowById(grid.RowId(rows[0]));
            ShowForm(form);
        }

        private void ShowForm(PluginFormView form)
        {
            form.Show(ESelectMode.Single);
            if (!form.SelectResult)
            {
                ShowSelectedText();
                return;
            }
            IGridController grid = form.Grid(0);
            if (SetValue(MakeDataRowItem(grid, grid.SelectedRow())))
                AfterSelect();
        }

        /// <summary>
        /// Открывает форму выбора (как кнопка "...").
        /// </summary>
        public void SelectData()
        {
            if (!ReadOnly && Enabled)
                SelectEntity();
        }

        private void AfterSelect()
        {
            OnValueChangedByUser(EventArgs.Empty);
            if (SelectNextControlAfterSelectEntity && CanSelectNextControlAfterSelectEntity)
                SelectNextControl();
            else if (FocusAfterSelectEntity && CanFocus)
                Focus();
        }

        protected virtual void OnValueChangedByUser(EventArgs e)
        {
            if (ValueChangedByUser != null)
                ValueChangedByUser(this, e);
        }

        /// <summary>
        /// Ставит форму справочника на строку текущего значения.
        /// </summary>
        protected void FocusRowByValue(PluginFormView form)
        {
            if (form != null && _selectedItem != null && _selectedItem.Id != 0)
                form.Grid(0).SelectRowById(_selectedItem.Id);
        }

        private void TextBoxValidating(object sender, CancelEventArgs e)
        {
            if (!TextTyped)
                return;
            if (_selectedItem == null && !ClearTextOnValidatingIfValueIsEmpty)
                return;
            ShowSelectedText();
        }

        private void DisposePluginForm()
        {
            if (pluginForm != null)
            {
                pluginForm.Dispose();
                pluginForm = null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                DisposePluginForm();
            base.Dispose(disposing);
        }
    }
}
