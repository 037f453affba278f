/*
 * Describes which linked tables are checked for new records to decide whether a configured table's
 * data must change, and lets a designer edit that list. DictUpdateRules holds the list of
 * LinkedTable entries. DictUpdateRulesEditor opens a modal form from the property grid to edit it.
 * Each LinkedTable carries property-grid attributes for its name, its master flag and the two join
 * columns, plus XML Serialize and Deserialize for storage.
 */
namespace ReplicationLib.DictUpdateRules
{
    using ralraRex.MetaData.Core;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Xml;

    public class DictUpdateRules
    {
        /// <summary>
        /// Starts as an empty list, so Count in ToString works before anything is assigned. The
        /// setter replaces the list reference with whatever it is given.
        /// </summary>
        private System.Collections.Generic.List<ReplicationLib.DictUpdateRules.LinkedTable> fLinkedTables = new System.Collections.Generic.List<LinkedTable>();

        public System.Collections.Generic.List<ReplicationLib.DictUpdateRules.LinkedTable> LinkedTables
        {
            get
            {
                return this.fLinkedTables;
            }
            set
            {
                this.fLinkedTables = value;
            }
        }

        public override string ToString()
        {
            // The property grid shows this as the collapsed text, so a rule set with three linked
            // tables shows a count of 3.
            return ("Связанных таблиц: " + this.LinkedTables.Count.ToString());
        }
    }

    public class DictUpdateRulesEditor : UITypeEditor
    {
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            DictUpdateRulesEditorForm form = new DictUpdateRulesEditorForm();
            // A value of any other type reaches the form as null.
            form.EditValue = value as DictUpdateRules;
            // Only an OK result takes the form's EditValue. Any other result returns the value
            // that was passed in.
            if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                value = form.EditValue;
            }
            return value;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal style makes the property grid show an ellipsis button that calls EditValue.
            return UITypeEditorEditStyle.Modal;
        }
    }

    public class LinkedTable
    {
        private string fTableName;
        private bool fIsMaster;
        private string fLinkedTableColumnName;
        private string fOurTableColumnName;

        [DisplayName("Имя связанной таблицы"), Category("Параметры"), Editor(typeof(TableEditor), typeof(UITypeEditor)), Description("По наличию новых записей в этой таблице будет проверяться, нужно ли менять данные в конфигурируемой таблице")]
        public string TableName
        {
            get
            {
                return this.fTableName;
            }
            set
            {
                this.fTableName = value;
            }
        }

        [DisplayName("Является связанная таблица главной для нашей"), Category("Параметры"), Description("")]
        public bool IsMaster
        {
            get
            {
                return this.fIsMaster;
            }
            set
            {
                this.fIsMaster = value;
            }
        }

        [DisplayName("Столбец для связи в связанной таблице"), Category("Связь"), Description("")]
        public string LinkedTableColumnName
        {
            get
            {
                return this.fLinkedTableColumnName;
            }
            set
            {
                this.fLinkedTableColumnName = value;
            }
        }

        [DisplayName("Столбец для связи в нашей таблице"), Category("Связь"), Description("")]
        public string OurTableColumnName
        {
            get
            {
                return this.fOurTableColumnName;
            }
            set
            {
                this.fOurTableColumnName = value;
            }
        }

        public LinkedTable Clone()
        {
            // Shallow copy. The fields are strings and a bool, so the copy shares no mutable state
            // with the source.
            return (LinkedTable) base.MemberwiseClone();
        }

        public virtual void Serialize(XmlNode root)
        {
            root.AddNode("TableName", this.TableName);
            root.AddNode("IsMaster", this.IsMaster);
            root.AddNode("LinkedTableColumnName", this.LinkedTableColumnName);
            root.AddNode("OurTableColumnName", this.OurTableColumnName);
        }

        public virtual void Deserialize(XmlNode root)
        {
            // Reads back the four elements that Serialize writes, passing null for the names and
            // false for IsMaster as defaults.
            this.TableName = root.GetString("TableName", (string)null);
            this.IsMaster = root.GetBool("IsMaster", false);
            this.LinkedTableColumnName = root.GetString("LinkedTableColumnName", (string)null);
            this.OurTableColumnName = root.GetString("OurTableColumnName", (string)null);
        }
    }
}
