/*
 * Metadata column that fills a cell by picking a row from a plugin list. CreateColumn builds a
 * popup column and routes its action buttons to OnActionButtonClick. That handler either clears
 * the cell, or opens the list named by PluginMnemocode in pick mode and copies one field of the
 * chosen row into the cell. PluginMnemocode and ValueField travel with the column's XML.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.MetaData.MetaGe
{
    /// <summary>
    /// Колонка выбора из справочника: кнопка выбора (F4) открывает список плагина
    /// PluginMnemocode, значение поля ValueField выбранной строки (без него - поля колонки)
    /// становится значением ячейки; кнопка очистки (Delete) очищает ячейку.
    /// </summary>
    [Serializable]
    public class MetaGeColumnSelectBox : MetaGeColumn
    {
        private string pluginMnemocode;
        private string valueField;

        [Category("Выбор"), Description("Мнемокод плагина списка, из которого выбирается значение")]
        public string PluginMnemocode
        {
            get { return pluginMnemocode; }
            set { pluginMnemocode = value; }
        }

        [Category("Выбор"), Description("Поле выбранной строки, значение которого попадает в ячейку")]
        public string ValueField
        {
            get { return valueField; }
            set { valueField = value; }
        }

        protected override DataGridViewColumn CreateColumn()
        {
            DataGridViewPopupColumn column = new DataGridViewPopupColumn();
            // The lambda captures this metadata column, so the grid column reads the current
            // PluginMnemocode and ValueField at click time.
            column.ActionButtonClick += (sender, e) => OnActionButtonClick((DataGridViewPopupColumn)sender, e);
            return column;
        }

        private void OnActionButtonClick(DataGridViewPopupColumn column, ActionButtonEventArgs e)
        {
            DataGridViewCell cell = column.DataGridView[column.Index, e.RowIndex];
            // Read-only cells ignore both buttons.
            if (cell.ReadOnly)
                return;
            if (e.ActionType == EButtonActionType.Clear)
            {
                cell.Value = null;
                return;
            }
            // Other actions, and a column with no plugin named, do nothing.
            if (e.ActionType != EButtonActionType.Find || string.IsNullOrEmpty(pluginMnemocode))
                return;
            // The list view is disposed when the pick ends, whether or not a row was chosen.
            using (PluginFormView view = AppManager.GetPluginView(pluginMnemocode, column.DataGridView.FindForm()))
            {
                view.Show(ESelectMode.Pick);
                // Cancelling the pick leaves the cell unchanged.
                if (!view.SelectResult)
                    return;
                DataRow row = view.Grid().SelectedRow();
                // Without ValueField, the field named after the column's own property is copied;
                // for example, a column for Code takes the row's Code field.
                cell.Value = row[string.IsNullOrEmpty(valueField) ? PropertyName : valueField];
            }
        }

        public override void Serialize(XmlNode node)
        {
            base.Serialize(node);
            Utils.AddNode(node, "PluginMnemocode", pluginMnemocode);
            Utils.AddNode(node, "ValueField", valueField);
        }

        public override void Deserialize(XmlNode node)
        {
            base.Deserialize(node);
            pluginMnemocode = Utils.GetString(node, "PluginMnemocode");
            valueField = Utils.GetString(node, "ValueField");
        }
    }
}
