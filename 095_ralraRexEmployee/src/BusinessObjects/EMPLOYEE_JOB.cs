/*
 * One job held by an employee, pairing a job and a contractor with a flag that marks it as the
 * default. Its identity is a Guid generated for each new instance, and that Guid is used both in
 * XML and for equality.
 */
using System;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Client;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.Employee.BusinessObjects
{
    public class EMPLOYEE_JOB : ITableEditorItem
    {
        /// <summary>
        /// Each new object gets a fresh Guid, so the id is never Guid.Empty unless a caller assigns
        /// that; the setter can replace it.
        /// </summary>
        private Guid id_employee_job = Guid.NewGuid();
        public Guid ID_EMPLOYEE_JOB
        {
            get { return id_employee_job; }
            set { id_employee_job = value; }
        }

        private Guid id_job;
        public Guid ID_JOB
        {
            get { return id_job; }
            set { id_job = value;
            }
        }

        private string job;
        public string JOB
        {
            get { return job; }
            set { job = value; }
        }

        private Int64 id_contractor;
        public Int64 ID_CONTRACTOR
        {
            get { return id_contractor; }
            set { id_contractor = value; }
        }

        private string contractor;
        public string CONTRACTOR
        {
            get { return contractor; }
            set { contractor = value; }
        }

        private bool is_default;
        public bool IS_DEFAULT
        {
            get { return is_default; }
            set { is_default = value; }
        }
        /// <summary>
        /// Добляет информацию об объекте в XML
        /// </summary>
        /// <param name="root"></param>
        public void ToXml(XmlNode root)
        {
            // Only the ids and the flag go to XML: the JOB and CONTRACTOR texts are not written, a
            // zero ID_CONTRACTOR is skipped, and IS_DEFAULT is written even when false.
            if (id_employee_job != Guid.Empty)
                Utils.AddNode(root, "ID_EMPLOYEE_JOB", id_employee_job);

            if (id_job != Guid.Empty)
                Utils.AddNode(root, "ID_JOB", id_job);
            
            if (id_contractor != 0)
                Utils.AddNode(root, "ID_CONTRACTOR", id_contractor);

            Utils.AddNode(root, "IS_DEFAULT", is_default);
        }

        /// <summary>
        /// Two jobs are equal when their ID_EMPLOYEE_JOB values match, so List Contains, IndexOf
        /// and Remove treat a copy with the same id as the same item; other objects fall back to
        /// reference equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            EMPLOYEE_JOB item = obj as EMPLOYEE_JOB;

            if (item != null)
                return (item.id_employee_job == this.id_employee_job);

            return base.Equals(obj);
        }
    }
}
