using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.CommonEx.Controls
{
    /// <summary>
    /// Выбор документов-оснований: вид документа (если видов несколько - из меню), затем журнал
    /// документов этого вида в режиме выбора нескольких строк. Перед открытием журнала
    /// поднимается BeforePluginShow (отбор), после выбора - ValueChanged с выбранными строками;
    /// показываемое основание форма задаёт через SetValue.
    /// </summary>
    public class BaseDocumentSelect : MetaPluginDictionarySelectControl
    {
        private BaseDocumentType[] documentTypes;
        private BaseDocumentTypeDescription selectedType;

        public BaseDocumentSelect()
        {
            textBox.ReadOnly = true;
        }

        public new event EventHandler<BaseDocumentSelectBeforePluginShowCancelEventArgs> BeforePluginShow;

        public new event EventHandler<BaseDocumentSelectValuesChangedEventArgs> ValueChanged;

        /// <summary>
        /// Виды документов, из которых выбирается основание (None в списке пропускается).
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public BaseDocumentType[] DocumentTypes
        {
            get { return documentTypes; }
            set { documentTypes = value; }
        }

        private IEnumerable<BaseDocumentType> RealTypes
        {
            get { return (documentTypes ?? new BaseDocumentType[0]).Where(t => t != BaseDocumentType.None).Distinct(); }
        }

        public override string PluginMnemocode
        {
            get { return selectedType != null ? selectedType.PluginMnemocode : base.PluginMnemocode; }
            set { base.PluginMnemocode = value; }
        }

        /// <summary>
        /// Показывает основание, не поднимая ValueChanged.
        /// </summary>
        public new void SetValue(DataRowItem value)
        {
            _selectedItem = value;
            ShowSelectedText();
        }

        protected override void SelectEntity()
        {
            List<BaseDocumentType> types = RealTypes.ToList();
            if (types.Count <= 1)
            {
                SelectDocuments(types.Count == 1 ? new BaseDocumentTypeDescription(types[0]) : null);
                return;
            }
            ContextMenuStrip menu = new ContextMenuStrip();
            foreach (BaseDocumentType type in types)
            {
                BaseDocumentTypeDescription description = new BaseDocumentTypeDescription(type);
                menu.Items.Add(description.Name, null, delegate { SelectDocuments(description); });
            }
            menu.Show(this, 0, Height);
        }

        protected override void SearchText()
        {
            SelectEntity();
        }

        /// <summary>
        /// Открывает журнал вида documentType (null - журнал PluginMnemocode) и сообщает о выбранных
        /// строках.
        /// </summary>
        public void SelectDocuments(BaseDocumentTypeDescription documentType)
        {
            if (documentType != null)
            {
                if (selectedType == null || selectedType.PluginMnemocode != documentType.PluginMnemocode)
                    base.PluginMnemocode = documentType.PluginMnemocode;
                selectedType = documentType;
            }
            else
                selectedType = new BaseDocumentTypeDescription(BaseDocumentTypeDescription.GetDocumentType(base.PluginMnemocode)) { PluginMnemocode = base.PluginMnemocode };

            BaseDocumentSelectBeforePluginShowCancelEventArgs args = new BaseDocumentSelectBeforePluginShowCancelEventArgs(selectedType);
            if (BeforePluginShow != null)
                BeforePluginShow(this, args);
            if (args.Cancel)
                return;

            PluginFormView form = PluginForm;
            string where = args.GetWhere();
            form.Grid(0).SetParameterValue("@ADV_FILTER", where.Length > 0 ? (object)where : DBNull.Value);
            form.Show(ESelectMode.Multi);
            if (!form.SelectResult)
                return;
            OnDocumentsSelected(new BaseDocumentSelectValuesChangedEventArgs(selectedType, form.Grid(0).SelectedRows(), _selectedItem));
        }

        protected virtual void OnDocumentsSelected(BaseDocumentSelectValuesChangedEventArgs e)
        {
            if (ValueChanged != null)
                ValueChanged(this, e);
        }

        public override void ClearData()
        {
            _selectedItem = null;
            ShowSelectedText();
            OnDocumentsSelected(new BaseDocumentSelectValuesChangedEventArgs(selectedType, new List<DataRow>(), null));
        }
    }
}
