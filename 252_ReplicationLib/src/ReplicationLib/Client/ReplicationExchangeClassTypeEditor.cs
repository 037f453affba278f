/*
 * Lets a property grid user pick a class implementing IReplicationFileExchange, and stores the
 * choice as a "TypeName, AssemblyName" string. EditValue parses the current value and opens
 * NetTypeForm restricted to that interface. It then test-creates the chosen type and asks for
 * confirmation if creation fails.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Editor;

namespace ReplicationLib.Client
{
    public class ReplicationExchangeClassTypeEditor : UITypeEditor
    {
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            string assemlyName = "ReplicationLib";
            string typeName = null;

            // Splits at the first comma only: "Ns.Cls, Asm, Culture=neutral" gives type "Ns.Cls"
            // and assembly "Asm, Culture=neutral". Without a comma, the type stays null and the
            // assembly stays ReplicationLib.
            if (value != null && !string.IsNullOrEmpty(value.ToString()))
            {
                string[] arr = value.ToString().Split(new Char[] { ',' }, 2);

                if (arr.Length == 2)
                {
                    assemlyName = arr[1].Trim();
                    typeName = arr[0].Trim();
                }
            }

            MetaNetType net = new MetaNetType();
            net.AssemblyName = assemlyName;
            net.TypeName = typeName;

            NetTypeForm form = new NetTypeForm();
            form.Text = "Класс для экспорта/импорта файлов";
            form.Initialize(net, new Type[] { typeof(ReplicationShared.IReplicationFileExchange) });

            if (form.ShowDialog() == DialogResult.OK)
            {
                net = form.GetValue();

                assemlyName = net.AssemblyName;
                typeName = net.TypeName;
                try
                {
                    // Trial creation only; the instance is discarded.
                    MetaNetType.CreateInstance(net);
                }
                catch (Exception ex)
                {
                    // Uses InnerException when the creation error wraps another exception,
                    // otherwise the exception itself.
                    if (MessageBox.Show(string.Format("Тип скорее всего не будет использован т.к. невозможно создать экземляр типа\r\nОшибка: {0}\r\n\r\nВы уверены что тип подходит?", (ex.InnerException ?? ex).Message), "Предупреждение", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                    {
                        // Answering No keeps the previous value. Yes keeps the new choice despite
                        // the error.
                        return value;
                    }
                }
            }

            // Also reached after Cancel, when the string is rebuilt from the parts parsed at the
            // start.
            return typeName + ", " + assemlyName;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal makes the grid show an ellipsis button that opens the dialog.
            return UITypeEditorEditStyle.Modal;
        }
    }
}
