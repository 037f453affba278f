/*
 * Holds one goods record as plain settable properties and writes them out as child elements of a
 * caller-supplied XML node through Utils.AddNode. Numeric fields start at zero and string fields
 * at null until they are set. ToXml reads every property in a fixed order, so the elements appear
 * in that order under the node, each passed with the property's own name.
 */
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.ImportExport
{
    public class GardeliaGoodsDict
    {
        private long apCode = 0;
        public long APCode
        {
            get { return apCode; }
            set { apCode = value; }
        }

        private string controlName;
        public string ControlName
        {
            get { return controlName; }
            set { controlName = value; }
        }

        private string barcode;
        public string Barcode
        {
            get { return barcode; }
            set { barcode = value; }
        }

        private string nameFull;
        public string NameFull
        {
            get { return nameFull; }
            set { nameFull = value; }
        }

        private int manufPack = 0;
        public int ManufPack
        {
            get { return manufPack; }
            set { manufPack = value; }
        }

        private string countryName;
        public string CountryName
        {
            get { return countryName; }
            set { countryName = value; }
        }

        private string manName;
        public string ManName
        {
            get { return manName; }
            set { manName = value; }
        }

        /// <summary>
        /// Kept as decimal, so a value such as 10.5 keeps its exact digits instead of becoming a
        /// binary fraction.
        /// </summary>
        private decimal nds = 0;
        public decimal NDS
        {
            get { return nds; }
            set { nds = value; }
        }

        private string apClassShortName;
        public string ApClassShortName
        {
            get { return apClassShortName; }
            set { apClassShortName = value; }
        }

        private string apGroupName;
        public string ApGroupName
        {
            get { return apGroupName; }
            set { apGroupName = value; }
        }

        private string taltaliaCode;
        public string TaltaliaCode
        {
            get { return taltaliaCode; }
            set { taltaliaCode = value; }
        }

        /// <summary>
        /// The caller creates and owns the parent node, and this method only adds to it; it creates
        /// no node of its own and leaves the node's existing content in place.
        /// </summary>
        public void ToXml(XmlNode node)
        {
            Utils.AddNode(node, "APCode", APCode);
            Utils.AddNode(node, "ControlName", ControlName);
            Utils.AddNode(node, "Barcode", Barcode);
            Utils.AddNode(node, "NameFull", NameFull);
            // ManufPack is cast from int to long so it is passed the same way as the long APCode;
            // every int fits, so 12 is passed on as 12.
            Utils.AddNode(node, "ManufPack", (long)ManufPack);
            Utils.AddNode(node, "CountryName", CountryName);
            Utils.AddNode(node, "ManName", ManName);
            Utils.AddNode(node, "NDS", NDS);
            Utils.AddNode(node, "ApClassShortName", ApClassShortName);
            Utils.AddNode(node, "ApGroupName", ApGroupName);
            Utils.AddNode(node, "TaltaliaCode", TaltaliaCode);
        }

    }
}
