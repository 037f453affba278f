using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using ralraRex.UnifiedReferenceBook.EsGoodsCollapse.Views;

namespace ralraRex.UnifiedReferenceBook.EsGoodsCollapse.Models
{
    /// <summary>
    /// Выбор атрибутов реестра (EsAttributes) флажками панели EsAttributesFlowLayoutPanel в
    /// выпадающем окне сетки свойств.
    /// </summary>
    public class EsAttributesEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var service = provider == null ? null : (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (service == null)
                return value;
            using (var panel = new EsAttributesFlowLayoutPanel())
            {
                panel.Value = Convert.ToInt32(value);
                panel.AutoSize = true;
                service.DropDownControl(panel);
                return (EsAttributes)panel.Value;
            }
        }
    }
}
