/*
 * Carries one employee record keyed by a Guid and tied to a user by a second Guid, with name,
 * address and identifier text plus nullable deletion, modification and network stamps.
 */
using System;
namespace ralraRex.Replication.Domain
{
    public class EMPLOYEE : IBaseRepl2Entity
    {
        /// <summary>
        /// ID_EMPLOYEE and ID_USER are the only non-nullable members; every text field and date may
        /// be null.
        /// </summary>
        public System.Guid ID_EMPLOYEE { get; set; }
        public string LAST_NAME { get; set; }
        public string FIRST_NAME { get; set; }
        public string MIDDLE_NAME { get; set; }
        public Nullable<System.DateTime> BIRTHDATE { get; set; }
        public string SEX { get; set; }
        public string INN { get; set; }
        public string ADDRESS_REG { get; set; }
        public string ADDRESS { get; set; }
        public string SNILS { get; set; }
        public string TAB_NUM_1C { get; set; }
        public string CODE_1C { get; set; }
        public string COMMENT { get; set; }
        public System.Guid ID_USER { get; set; }
        public Nullable<System.DateTime> DATE_DELETED { get; set; }
        public Nullable<System.DateTime> DATE_MODIFIED { get; set; }
        public Nullable<System.Guid> ID_REPLICATION_NETWORK { get; set; }
    }
}
