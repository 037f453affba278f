using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using ralraRex.MetaData.Client;

namespace ralraRex.CommonEx.Controls
{
    /// <summary>
    /// Перед открытием журнала документов-оснований: вид документа, отбор (условие SQL, которое
    /// обработчики дополняют через Filter +=) и склад документа; Cancel не даёт открыть журнал.
    /// </summary>
    public class BaseDocumentSelectBeforePluginShowCancelEventArgs : CancelEventArgs
    {
        public BaseDocumentSelectBeforePluginShowCancelEventArgs(BaseDocumentTypeDescription selectedDocumentType)
        {
            SelectedDocumentType = selectedDocumentType;
            Filter = string.Empty;
        }

        public BaseDocumentTypeDescription SelectedDocumentType { get; private set; }

        /// <summary>
        /// Условие отбора журнала; обработчики дописывают к нему " AND ...".
        /// </summary>
        public string Filter { get; set; }

        /// <summary>
        /// Склад документа: журнал показывает документы этого склада (0 - всех).
        /// </summary>
        public long IdStore { get; set; }

        /// <summary>
        /// Условие отбора целиком, как его получает параметр журнала (начальное " AND " убрано).
        /// </summary>
        public string GetWhere()
        {
            string filter = (Filter ?? string.Empty).Trim();
            if (filter.StartsWith("AND ", StringComparison.OrdinalIgnoreCase))
                filter = filter.Substring(4).Trim();
            if (IdStore > 0 && !string.IsNullOrEmpty(SelectedDocumentType.IdStoreField))
                filter = string.Format("{0} = {1}{2}", SelectedDocumentType.IdStoreField, IdStore, filter.Length > 0 ? " AND " + filter : string.Empty);
            return filter;
        }
    }

    /// <summary>
    /// Выбраны документы-основания: вид и строки журнала.
    /// </summary>
    public class BaseDocumentSelectValuesChangedEventArgs : EventArgs
    {
        public BaseDocumentSelectValuesChangedEventArgs(BaseDocumentTypeDescription selectedDocumentType, List<DataRow> selectedDocuments, DataRowItem previousValue)
        {
            SelectedDocumentType = selectedDocumentType;
            SelectedDocuments = selectedDocuments ?? new List<DataRow>();
            PreviousValue = previousValue;
        }

        public BaseDocumentTypeDescription SelectedDocumentType { get; private set; }

        public List<DataRow> SelectedDocuments { get; private set; }

        /// <summary>
        /// Основание документа до выбора.
        /// </summary>
        public DataRowItem PreviousValue { get; private set; }

        /// <summary>
        /// Основание документа после выбора. Основание одно: один выбранный документ становится
        /// основанием пустого документа (или документа без основания, или того же основания);
        /// несколько документов (или другой документ к уже заполненному) дают основание без
        /// ссылки "вид: несколько документов". Ничего не выбрано - основание пустого документа
        /// снимается, у заполненного остаётся прежним.
        /// </summary>
        public DataRowItem CalculateEffectiveBaseDocumentValue(bool documentIsEmpty)
        {
            List<DataRowItem> items = new List<DataRowItem>();
            if (SelectedDocumentType != null)
            {
                foreach (DataRow row in SelectedDocuments)
                {
                    DataRowItem item;
                    if (SelectedDocumentType.ParseRow(row, out item))
                        items.Add(item);
                }
            }
            if (items.Count == 0)
                return documentIsEmpty ? null : PreviousValue;
            if (items.Count == 1 && (documentIsEmpty || PreviousValue == null || string.IsNullOrEmpty(PreviousValue.Text)
                                     || (PreviousValue.Guid != Guid.Empty && PreviousValue.Guid == items[0].Guid)))
                return items[0];
            return new DataRowItem(0, Guid.Empty, null, string.Format("{0}: несколько документов", SelectedDocumentType.Name));
        }
    }
}
