/*
 * Holds one flag that limits a request to assortment-plan goods. It is written to XML as AP_ONLY,
 * read back from there, and formatted as a Yes/No line for display.
 */
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.Request.Calculation.Client
{
    /// <summary>
    /// Aссортиментный план
    /// </summary>
    public class AssortmentPlanParam : IRequestParam
    {
        private bool ap_only;

        public bool AP_Only
        {
            get { return ap_only; }
            set { ap_only = value; }
        }

        #region IRequestParam Members

        public void ToXml(System.Xml.XmlNode root)
        {
            // The flag is stored as 1 or 0, which FromXml reads back through Utils.GetBool.
            Utils.AddNode(root, "AP_ONLY", ap_only ? 1:0);
        }

        public void FromXml(System.Xml.XmlNode root)
        {
            ap_only = Utils.GetBool(root, "AP_ONLY");
        }

        public string Name
        {
            get { return "Aссортиментный план"; }
        }

        public string ClassName
        {
            get { return "AssortmentPlanParam"; }
        }

        public RequestParameterType ParamType
        {
            // Reports Db, as every other parameter here does except ContractorFilterParam, which
            // reports Runtime.
            get { return RequestParameterType.Db; }
        }

	    #endregion
        
        public override string ToString()
        {
            return string.Format("Только товары АП: {0}", ap_only ? "Да" : "Нет");
        }
    }
}
