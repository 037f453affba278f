/*
 * Holds a set of supplier ids with optional display names, plus an include/exclude switch. ToXml
 * writes the switch and one ID_SUPPLIER node per key. FromXml rebuilds the dictionary from those
 * nodes with empty names, so ToString shows names only if they are filled in after loading.
 */
using System.Collections.Generic;
using System.Text;
using ralraRex.MetaData.Core;

namespace ralraRex.Request.Calculation.Client
{
    public class AssortmentPlanSuppliersParam : IRequestParam
    {
        /// <summary>
        /// Keys are supplier ids; values are display names used only by ToString.
        /// </summary>
        Dictionary<long, string> suppliers = new Dictionary<long, string>();
        bool exclude = false;

        public Dictionary<long, string> Suppliers
        {
            get { return suppliers; }
        } 
        public bool Exclude
        {
            get { return exclude; }
            set { exclude = value; }
        }

        #region IRequestParam Members

        public void ToXml(System.Xml.XmlNode root)
        {
            Utils.AddNode(root, "EXCLUDE_SUPPLIERS", exclude ? 1 : 0);
            foreach (long id in suppliers.Keys)
            {
                Utils.AddNode(root, "ID_SUPPLIER", id);
            }
        }

        public void FromXml(System.Xml.XmlNode root)
        {
            exclude = Utils.GetBool(root, "EXCLUDE_SUPPLIERS");
            // Clearing first stops ids from an earlier load from mixing in. A repeated ID_SUPPLIER
            // value makes Dictionary.Add throw.
            suppliers.Clear();
            System.Xml.XmlNodeList xList = root.SelectNodes("ID_SUPPLIER");
            foreach (System.Xml.XmlNode node in xList)
            {
                suppliers.Add(Utils.GetLong(node, "."), string.Empty);
            }
        }

        public string Name
        {
            get { return "Рекомендуемые поставщики"; }
        }

        public string ClassName
        {
            get { return "AssortmentPlanSuppliersParam"; }
        }

        public RequestParameterType ParamType
        {
            get { return RequestParameterType.Db; }
        }

        #endregion

        public override string ToString()
        {
            string s = GetValues();
            // With no non-empty names the text ends in "Все". Otherwise the names follow in
            // brackets, prefixed by "не" when exclude is set and by an empty string when it is
            // not.
            return string.Format("Рекомендуемые поставщики: {0}", string.IsNullOrEmpty(s) ? "Все" : string.Format("{0} ({1})", exclude ? "не" : "", s));
        }

        private string GetValues()
        {
            StringBuilder sb = new StringBuilder(string.Empty);
            foreach (string s in suppliers.Values)
            {
                if (!string.IsNullOrEmpty(s))
                {
                    // The separator is empty for the first name and a comma after that, and the
                    // format adds a space in both cases. So names "A" and "B" give " A, B".
                    sb.AppendFormat("{0} {1}", string.IsNullOrEmpty(sb.ToString()) ? string.Empty : ",", s);
                }
            }
            return sb.ToString();
        }
    }
}
