/*
 * Holds a single integer about sales in previous years, written and read as QTY_LAST_YEAR and
 * shown after the parameter name.
 */
using ralraRex.MetaData.Core;

namespace ralraRex.Request.Calculation.Client
{
    /// <summary>
    /// Наличие продаж в прошлые годы
    /// </summary>
    public class SaleLastYear : IRequestParam
    {
        private int qty_last_year;

        public int QTY_LAST_YEAR
        {
            get { return qty_last_year; }
            set { qty_last_year = value; }
        }

        #region IRequestParam Members

        public void ToXml(System.Xml.XmlNode root)
        {
            // Unlike DaysPeriodParam, this class puts no substitute in place of 0 on either the
            // write or the read side.
            Utils.AddNode(root, "QTY_LAST_YEAR", qty_last_year);
        }

        public void FromXml(System.Xml.XmlNode root)
        {
            // Loading goes through the property, which stores the value unchanged, so the result
            // matches setting the field directly.
            QTY_LAST_YEAR = Utils.GetInt(root, "QTY_LAST_YEAR");
        }

        public string Name
        {
            get { return "Наличие продаж в прошлые годы"; }
        }

        public string ClassName
        {
            get { return "SaleLastYear"; }
        }

        public RequestParameterType ParamType
        {
            get { return RequestParameterType.Db; }
        }

        #endregion

        public override string ToString()
        {
            return string.Format("{0}: {1}",Name, qty_last_year);
        }
    }
}
