using System;
using System.Collections.Generic;
using ralraRex.CommonEx.Base.ObjectController;

namespace ralraRex.RegReestr.BusinessObjects
{
    /// <summary>
    /// The register's entries as the list window shows them. It is not a stored row, so its
    /// identity members are empty.
    /// </summary>
    public class RegReestrList : IBusinessObject
    {
        private readonly List<REG_REESTR> items = new List<REG_REESTR>();

        public List<REG_REESTR> Items
        {
            get { return items; }
        }

        public Guid RowGuid
        {
            get { return Guid.Empty; }
        }

        public long RowId
        {
            get { return 0; }
        }

        public string RowText
        {
            get { return string.Empty; }
        }
    }
}
