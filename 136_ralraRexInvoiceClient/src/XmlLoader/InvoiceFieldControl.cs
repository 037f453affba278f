using System.Collections.Generic;
using ralraRex.CommonEx.Controls;
using ralraRex.Invoice.Client.GardeliaLoader;

namespace ralraRex.Invoice.Client.XmlLoader
{
    /// <summary>
    /// Выбор поля файла для поля накладной в форме настройки XmlMapperForm: список полей секции
    /// шаблона (заголовка или строк) со значениями из эталонного файла; выбранное поле берётся из
    /// карты сопоставления секции и пишется в неё.
    /// </summary>
    public class InvoiceFieldControl : FieldSelectControl
    {
        /// <summary>
        /// Секция шаблона, в карту которой пишется выбор; null, пока поле не заполнено.
        /// </summary>
        public SstStructureLine Line { get; private set; }

        public void Init(string objectField, SstStructureLine line)
        {
            Line = line;
            XmlMapperForm form = FindForm() as XmlMapperForm;
            Init(objectField, form != null ? form.SampleFields(line) : new List<string>(), line.MapList);
        }

        /// <summary>
        /// Переносит выбранное поле файла в карту секции.
        /// </summary>
        public void Save()
        {
            if (Line != null)
                Line.MapList[ObjectField] = DataField;
        }
    }
}
