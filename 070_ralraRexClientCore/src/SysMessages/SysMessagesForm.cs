/*
 * Lists system messages in a grouped, searchable grid and lets the user edit the focused message's
 * value in an editor control placed in the right-hand panel. On load, messages are fetched through
 * _bl, kept only if their CATEGORY matches an upper-cased SysMessageCategory member name, wrapped
 * in SysMessageWithSortOrder, and supplied to the grid through the instant feedback source's
 * GetEnumerable event. _focusedRow and _sysMessageEditor are shared by the focus handlers, both
 * buttons and form closing. Each of these saves the row being left first, then builds the next
 * editor. Save snapshots the message, copies control values in, validates, and writes to the
 * business layer and local cache only when the comparer finds a difference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;

using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Extensions.UI;
using ralraRex.BusinessObjects;
using ralraRex.Server.Core;
using KellermanSoftware.CompareNetObjects;
using Force.DeepCloner;

using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using ralraRex.Controls;
using ralraRex.Controls.Extension;
using DevExpress.XtraEditors.Repository;
using DevExpress.Data.PLinq;

namespace ralraRex.Client.Core.SysMessages
{
    public partial class SysMessagesForm : PluginBase
    {
        private readonly SYS_MESSAGE_BL _bl = new SYS_MESSAGE_BL();
        private readonly CompareLogic _comparer;
        private SysMessageWithSortOrder _focusedRow;
        private ISysMessageEditor _sysMessageEditor;
        private List<SysMessageWithSortOrder> _sysMessagesWithOrder;

        public SysMessagesForm()
        {
            InitializeComponent();


            // Treating null and empty strings as equal means clearing a null field in the editor
            // to "" counts as no change, so Save performs no write for it.
            var comparisonConfig = new ComparisonConfig
            {
                TreatStringEmptyAndNullTheSame = true, CompareChildren = true,
                IgnoreCollectionOrder = true, SkipInvalidIndexers = true, IgnoreObjectDisposedException = true
            };

            _comparer = new CompareLogic(comparisonConfig);
            // Item1 tells whether a scale factor applies and Item2 is the factor passed to the
            // grid.
            var result = AppManager.GetScaleFactor();
            if (result.Item1)
            {
                gridControl.ApplyScale(result.Item2);
            }
        }

        private void SysMessagesForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The focused row is saved before closing, and a validation failure cancels the close
            // so the user's edit is not lost.
            var sysMessageWithSortOrder = gridView.GetFocusedRow() as SysMessageWithSortOrder;
            if (sysMessageWithSortOrder != null && _sysMessageEditor != null)
            {
                var exception = Save(sysMessageWithSortOrder.SysMessage, _sysMessageEditor);

                if (exception != null)
                {
                    e.Cancel = true;
                    MessageBoxEx.ShowErr(exception.Message);
                    return;
                }
            }

            // The window is set back to Normal before the splitter distance is stored, so the
            // saved value is taken from the normal-size layout.
            WindowState = FormWindowState.Normal;
            SaveSettings();
        }

        private void SysMessagesForm_Load(object sender, EventArgs e)
        {
            AppManager.RegisterForm(this);
            LoadSettings();

            // Each enum member name is upper-cased, so a member named Common matches only a
            // CATEGORY of exactly "COMMON", because List.Contains compares strings
            // case-sensitively.
            var needCategories = Enum.GetValues(typeof(SysMessageCategory));
            var needFullCategories = new List<string>();
            foreach (SysMessageCategory category in needCategories)
            {
                needFullCategories.Add(category.ToString().ToUpper());
            }

            var sysMessages = _bl.List().Where(w => needFullCategories.Contains(w.CATEGORY)).ToList();
            _sysMessagesWithOrder = sysMessages.Select(s => new SysMessageWithSortOrder(s)).ToList();
            // The handler is attached only after _sysMessagesWithOrder is built, so the source
            // always enumerates the filtered list.
            pLinqInstantFeedbackSource1.GetEnumerable += pLinqInstantFeedbackSource1_GetEnumerable;
            WindowState = FormWindowState.Maximized;
        }

        private void SaveSettings()
        {
            Utils.RegistrySave("spVerticalMain", spVerticalMain.SplitterDistance.ToString());
        }

        private void LoadSettings()
        {
            var value = Utils.RegistryLoad("spVerticalMain");
            short witdh;
            // A missing, non-numeric or out-of-range value (above 32767) leaves the designer's
            // splitter distance of 272.
            if (short.TryParse(value, out witdh))
            {
                spVerticalMain.SplitterDistanceWithBorderCheck(witdh);
            }
        }

        /// <summary>
        /// The argument is not used; every message gets a text editor.
        /// </summary>
        private void SetSysMessageEditor(SysMessageWithSortOrder sysMessageWithSortOrder)
        {
            _sysMessageEditor = new SysMessageTextEditor();
        }

        private Exception Save(SYS_MESSAGE sysMessage, ISysMessageEditor sysMessageEditor)
        {
            // The clone is taken before Control2Object overwrites the object, giving the comparer
            // the pre-edit snapshot.
            var oldSysMessage = sysMessage.DeepClone();

            // The edited values are written into the row's own object even when validation later
            // fails, so the in-memory row holds them without their being persisted.
            sysMessageEditor.Control2Object(sysMessage);

            sysMessage.FOR_REPLICATION = checkForReplication.Checked;

            // The editor's own validation runs first; SysMessageValidator runs only when the
            // editor reports no error. The exception is returned instead of thrown, so each caller
            // decides how to react.
            var exception = sysMessageEditor.ValidateValues() ?? SysMessageValidator.ValidateValue(sysMessage);
            if (exception == null)
            {
                var comparisonResult = _comparer.Compare(oldSysMessage, sysMessage);
                if (!comparisonResult.AreEqual)
                {
                    _bl.SetValue(sysMessage);
                    SysMessageUtils.UpdateLocalCacheValue(sysMessage);
                }
            }

            return exception;
        }

        private Exception Save(SysMessageWithSortOrder sysMessageWithSortOrder, ISysMessageEditor sysMessageEditor)
        {
            return Save(sysMessageWithSortOrder.SysMessage, sysMessageEditor);
        }

        #region Сброс значения до значения по умолчанию

        public void ResetValue(SYS_MESSAGE sysMessage, ISysMessageEditor sysMessageEditor)
        {
            // When the value already equals the default, neither the store, the cache nor the
            // editor is touched.
            if (sysMessage.VALUE != sysMessage.DEF_VALUE)
            {
                _bl.ResetValue(sysMessage);
                SysMessageUtils.UpdateLocalCacheValue(sysMessage);
                // The editor is refilled from the same object so the control shows the reset
                // value.
                sysMessageEditor.Object2Control(sysMessage);
            }
        }

        public void ResetValue(SysMessageWithSortOrder sysMessageWithSortOrder, ISysMessageEditor sysMessageEditor)
        {
            ResetValue(sysMessageWithSortOrder.SysMessage, sysMessageEditor);
        }

        #endregion

        #region Работа с таблицой отображения наименований системных сообщений

        private void gridView_RowClick(object sender, RowClickEventArgs e)
        {
            // Group expand buttons are hidden in the designer, so a click on a group row toggles
            // it here.
            if (gridView.IsGroupRow(e.RowHandle))
            {
                if (gridView.GetRowExpanded(e.RowHandle))
                {
                    gridView.CollapseGroupRow(e.RowHandle);
                }
                else
                {
                    gridView.ExpandGroupRow(e.RowHandle);
                }
            }
        }

        private void gridView_CustomDrawGroupRow(object sender, DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventArgs e)
        {
            var row = e.Info as DevExpress.XtraGrid.Views.Grid.ViewInfo.GridGroupRowInfo;
            if (row != null)
            {
                // With one grouping level on SORT_ORDER, the group row's EditValue is that sort
                // order, converted to a short and mapped to a category display name.
                var num = Convert.ToInt16(row.EditValue);
                row.GroupText = SysMessageCategoriesHelper.Instance.GetCategoryNameByNumber(num);
            }
        }

        #endregion

        private void gridView_ColumnFilterChanged(object sender, EventArgs e)
        {
            // After a search changes the filter, all groups are reopened and focus goes to row
            // handle 0, the first data row.
            gridView.ExpandAllGroups();
            gridView.FocusedRowHandle = 0;
        }

        private void pLinqInstantFeedbackSource1_GetEnumerable(object sender, GetEnumerableEventArgs e)
        {
            e.Source = _sysMessagesWithOrder;
        }

        private void gridView_BeforeLeaveRow(object sender, DevExpress.XtraGrid.Views.Base.RowAllowEventArgs e)
        {
            if (!gridView.IsGroupRow(e.RowHandle))
            {
                var sysMessageWithSortOrder = gridView.GetRow(e.RowHandle) as SysMessageWithSortOrder;
                if (sysMessageWithSortOrder != null)
                {
                    // Blocking the leave and rethrowing keeps focus on the invalid row. If the
                    // save succeeds, FocusedRowObjectChanged saves the same row again with the
                    // same editor; the second comparison finds no difference, so nothing is
                    // written twice.
                    var exception = Save(sysMessageWithSortOrder, _sysMessageEditor);
                    if (exception != null)
                    {
                        e.Allow = false;
                        throw exception;
                    }
                }
            }
        }

        private void gridView_FocusedRowObjectChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowObjectChangedEventArgs e)
        {
            if (_focusedRow != null && _sysMessageEditor != null)
            {
                // The previous row is saved before the panel is cleared, because its edited values
                // still live in the editor's control.
                var exception = Save(_focusedRow, _sysMessageEditor);

                if (exception != null)
                {
                    throw exception;
                }
            }

            xtraScrollableControlValues.Controls.Clear();
            memoEditDescription.ResetText();

            // On a group row, the panel is emptied but _focusedRow and _sysMessageEditor still
            // refer to the previously focused message.
            if (gridView.IsGroupRow(e.FocusedRowHandle))
            {
                return;
            }

            var focusedRow = gridView.GetFocusedRow() as SysMessageWithSortOrder;
            _focusedRow = focusedRow;

            if (focusedRow == null)
            {
                return;
            }

            SetSysMessageEditor(focusedRow);

            var sysMessage = focusedRow.SysMessage;
            memoEditDescription.Text = sysMessage.DESCRIPTION;

            var control = _sysMessageEditor.Control;
            // Read-only messages are shown in a disabled control, so their value cannot be edited.
            control.Enabled = !sysMessage.IS_READONLY;
            control.Top = 10;
            control.Left = 10;
            control.Dock = DockStyle.Fill;
            xtraScrollableControlValues.Controls.Add(_sysMessageEditor.Control);
            // The control is filled only after it is added to the panel, then the replication
            // checkbox is set from the same message.
            _sysMessageEditor.Object2Control(sysMessage);
            checkForReplication.Checked = sysMessage.FOR_REPLICATION;
        }

        private void bDefaultValue_Click(object sender, EventArgs e)
        {
            var sysMessageWithSortOrder = _focusedRow;
            var sysMessageEditor = _sysMessageEditor;

            if (sysMessageWithSortOrder == null || sysMessageEditor == null)
            {
                return;
            }

            var message = string.Format("Вы точно хотите сбросить значение системного сообщения до значения \"По умолчанию\"?");
            // Button3 (Cancel) is the default button, and only an explicit Yes resets the value.
            var dialogResult = MessageBox.Show(message, "Значение По умолчанию", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button3);
            if (dialogResult == DialogResult.Yes)
            {
                ResetValue(sysMessageWithSortOrder, sysMessageEditor);
            }
        }


        private void bShowMessage_Click(object sender, EventArgs e)
        {
            var sysMessageWithSortOrder = _focusedRow;
            var sysMessageEditor = _sysMessageEditor;

            if (sysMessageWithSortOrder == null || sysMessageEditor == null)
            {
                return;
            }

            var sysMessageMain = sysMessageWithSortOrder.SysMessage;
            // The preview works on a clone, so showing unsaved edits does not change the row's
            // object or trigger a save.
            var sysMessage = sysMessageMain.DeepClone();
            sysMessageEditor.Control2Object(sysMessage);

            var testMessage = SysMessageValidator.GetTestMessage(sysMessage);
            // A null test message means the value's format arguments could not be substituted.
            if (testMessage == null)
            {
                MessageBox.Show("Сообщение невозможно показать, поскольку оно имеет ошибки формата.\n" +
                    "Удалите аргументы (значение в фигурных скобках), либо исправьте формат.",
                    "Невозможно показать сообщение", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            var messageBoxMessage = new StringBuilder();
            messageBoxMessage.AppendLine("Значение с подставленными аргументами:");
            messageBoxMessage.AppendLine(testMessage);
            messageBoxMessage.AppendLine();
            messageBoxMessage.AppendLine("Код системного сообщения:");
            messageBoxMessage.AppendLine(sysMessage.CODE);
            MessageBox.Show(messageBoxMessage.ToString(), "Системное сообщение", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
