/*
 * Drop-down converters for a property grid that offer field names. SelectRepTableField lists the
 * fields of the table behind a RepTableRef or RepDocument, led by an empty entry;
 * SelectFieldsRefRemote lists the fields of a reference's remote table. Each returns an empty list
 * when the edited object has another type or its table is not found.
 */
using System.Collections.Generic;
using System.Drawing.Design;
using System.ComponentModel;

namespace ReplicationLib
{
    public class SelectRepTableField : TypeConverter
    {

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            RepTable rt = null;

            List<string> il = new List<string>();

            {
                RepTableRef ir = context.Instance as RepTableRef;
                if (ir != null)
                {
                    rt = ir.Parent;
                }
            }

            {
                // A document's table is found by TableName through two parent levels; an instance
                // of any other type leaves rt null and gives an empty list.
                RepDocument ir = context.Instance as RepDocument;
                if (ir != null)
                {
                    rt = ir.Parent.Parent.RepTableByName(ir.TableName);
                }
            }

            if (rt != null)
            {
                // The empty first entry lets the user clear the choice; the remote list has no
                // such entry.
                il.Add("");
                foreach (RepTableField rtf in rt.TableFields)
                {
                    il.Add(rtf.Name);
                }
            }

            return new StandardValuesCollection(il);
        }
    }

    public class SelectFieldsRefRemote : TypeConverter
    {

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            List<string> il = new List<string>();

            RepTableRef ir = context.Instance as RepTableRef;
            if (ir != null)
            {
                RepTable rt = ir.Parent.Parent.RepTableByName(ir.TableNameRemote);

                if (rt != null)
                {
                    foreach (RepTableField rtf in rt.TableFields)
                    {
                        il.Add(rtf.Name);
                    }
                }
            }

            return new StandardValuesCollection(il);
        }
    }

}
