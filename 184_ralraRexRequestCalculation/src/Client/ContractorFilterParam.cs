/*
 * Carries a single contractor id used as a request filter, serialized as CONTRACTOR_ID and shown
 * as the parameter name followed by the raw id.
 */
using ralraRex.MetaData.Core;

namespace ralraRex.Request.Calculation.Client
{
    /// <summary>
    /// Фильтр по контрагенту
    /// </summary>
    public class ContractorFilterParam : IRequestParam
    {
        private long contractorId;

        public long ContractorId
        {
            get { return contractorId; }
            set { contractorId = value; }
        }
        #region IRequestParam Members

        public RequestParameterType ParamType
        {
            // Every other parameter in this group reports Db; this one reports Runtime.
            get { return RequestParameterType.Runtime; }
        }

        public void ToXml(System.Xml.XmlNode root)
        {
            Utils.AddNode(root, "CONTRACTOR_ID", contractorId);
        }

        public void FromXml(System.Xml.XmlNode root)
        {
            contractorId = Utils.GetLong(root, "CONTRACTOR_ID");
        }

        public string Name
        {
            get { return "Фильтр по контрагенту"; }
        }

        public string ClassName
        {
            get { return "ContractorFilterParam"; }
        }

        public override string ToString()
        {
            // The id is printed as a number; no contractor name is looked up.
            return string.Format("{0}: {1}", Name, contractorId);
        }

        #endregion
    }
}
