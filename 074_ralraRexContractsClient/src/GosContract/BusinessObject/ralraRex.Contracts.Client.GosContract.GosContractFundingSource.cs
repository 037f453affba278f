/*
 * Describes a funding source entry with an integer id, a name and a deletion date, each mapped to
 * a column by explicit name. Only Name has an XML mapping. The entry is identified by its integer
 * id: RowGuid is always Guid.Empty, RowId returns Id, and RowText returns Name. The id matches
 * GOS_CONTRACT.ID_GOS_CONTRACT_FUNDING_SOURCE.
 */
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Server;
using System;
namespace ralraRex.Contracts.Client.GosContract.BusinessObject
{
    public class GosContractFundingSource : IBusinessObject
    {
        private int _id;
        [DataProperty("ID_GOS_CONTRACT_FUNDING_SOURCE")]
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        private string _name;
        [XmlProperty("NAME")]
        [DataProperty("NAME")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        private DateTime _dateDeleted;
        [DataProperty("DATE_DELETED")]
        public DateTime DateDeleted
        {
            get { return _dateDeleted; }
            set { _dateDeleted = value; }
        }
        public Guid RowGuid
        {
            get { return Guid.Empty; }
        }
        public long RowId
        {
            get { return Id; }
        }
        public string RowText
        {
            get { return Name; }
        }
    }
}
