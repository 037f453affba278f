using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace ReplicationLib
{
    /// <summary>
    /// Редактор имени таблицы в сетке свойств: выбор из таблиц базы в SelectTableForm.
    /// При отмене значение остаётся прежним.
    /// </summary>
    public class TableEditor : UITypeEditor
    {
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            using (SelectTableForm form = new SelectTableForm())
            {
                form.InitForm(AppConfig.ConnectionString);
                if (form.ShowDialog() == DialogResult.OK && form.Table != null)
                {
                    value = form.Table;
                }
            }
            return value;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }
    }
}
