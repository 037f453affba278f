/*
 * Supplies the drop-down list of table names for a property edited through a TypeConverter.
 * GetStandardValues finds the owning RepConfiguration from the object being edited and lists every
 * non-empty RepTable name in it.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Resources;

using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics;
using ralraRex.MetaData.Core;
using System.CodeDom;
using System.CodeDom.Compiler;
using Microsoft.CSharp;
using System.Data.SqlTypes;

namespace ReplicationLib {
    public class SelectTableEditor : TypeConverter {

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
            return true;
        }
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
            RepConfiguration repConf = null;
            List<string> tables = new List<string>();

            // Three owner types are tried in turn. RepTableRef and RepDocument reach the
            // configuration two Parent steps up, and RepTableExportStructure reaches it one step
            // up. Any other instance gets an empty list and a trace message.
            RepTableRef tableRef = context.Instance as RepTableRef;
            if (tableRef != null) {
                repConf = tableRef.Parent.Parent;
            }
            if (repConf == null) {
                RepDocument doc = context.Instance as RepDocument;
                if (doc != null) {
                    repConf = doc.Parent.Parent;
                }
            }
            if (repConf == null) {
                RepTableExportStructure rTES = context.Instance as RepTableExportStructure;
                if (rTES != null) {
                    repConf = rTES.Parent;
                }
            }

            if (repConf != null) {
                foreach (RepTable repTable in repConf.RepTableList) {
                    if (string.IsNullOrEmpty(repTable.TableName) == false) {
                        tables.Add(repTable.TableName);
                    }
                }
            }
            else {
                Trace.WriteLine("Не наден родитель RepConfiguration");
            }

            return new TypeConverter.StandardValuesCollection(tables);
        }
    }
}
