/*
 * Carries the details of one defective goods record and writes them into an XML node. The record
 * holds the drug, producer, country, series, specification, letter number and date, laboratory,
 * code, flags and permit data. Unlike the journal item, FLGFALS and FLGALLOW are plain stored
 * values here rather than being derived from dates. ToXml writes every field without skipping zero
 * or empty values. Tag names drop the underscores, as in DRUGTXT, SERIESNR and LETTERNR, except
 * LETTER_TYPE.
 */
using System;
using ralraRex.MetaData.Core;

namespace ralraRex.GoodsDefect.BusinessObjects
{
    /// <summary>
    /// »нформаци€ о браке товара
    /// </summary>
    public class GoodsDefect
    {
        private string goods;
        private string producer;
        private string country;
        private string seriesNumber;
        private string spec;
        private string docNumber;
        private DateTime docDate;
        private string labName;
        private string uniqstr;
        private int flgfals;
        private int flgallow;
        private string allownr;
        private DateTime allowdate;
        private string letter_type;

        /// <summary> Ўифр препарата </summary>
        public string UNIQSTR
        {
            get { return this.uniqstr; }
            set { this.uniqstr = value; }
        }

        /// <summary> Ётот препарат может находитьс€ в обращении </summary>
        public int FLGFALS
        {
            get { return this.flgfals; }
            set { this.flgfals = value; }
        }

        /// <summary> Ётот препарат не может находитьс€ </summary>
        public int FLGALLOW
        {
            get { return this.flgallow; }
            set { this.flgallow = value; }
        }
        /// <summary> ќфициальный документ - номер </summary>
        public string ALLOWNR
        {
            get { return this.allownr; }
            set { this.allownr = value; }
        }
        /// <summary> ќфициальный документ - дата </summary>
        public DateTime ALLOWDATE
        {
            get { return this.allowdate; }
            set { this.allowdate = value; }
        }

        /// <summary> “ип письма из центра </summary>
        public string LETTER_TYPE
        {
            get { return this.letter_type; }
            set { this.letter_type = value; }
        }

        /// <summary>
        /// Virtual, and ToXml reads it through the property, so a subclass override changes the
        /// DRUGTXT value that is written.
        /// </summary>
        public virtual string Goods
        {
            get { return goods; }
            set { goods = value; }
        }
        public string Producer
        {
            get { return producer; }
            set { producer = value; }
        }
        public string Country
        {
            get { return country; }
            set { country = value; }
        }
        public string SeriesNumber
        {
            get { return seriesNumber; }
            set { seriesNumber = value; }
        }
        public string Spec
        {
            get { return spec; }
            set { spec = value; }
        }

        /// <summary>
        /// Written as LETTERNR, with DocDate as LETTERDATE, so in the XML these two are the
        /// letter's number and date.
        /// </summary>
        public string DocNumber
        {
            get { return docNumber; }
            set { docNumber = value; }
        }
        public DateTime DocDate
        {
            get { return docDate; }
            set { docDate = value; }
        }

        public string LabName
        {
            get { return labName; }
            set { labName = value; }
        }

        /// <summary>
        /// Both dates are written even when unset, so a fresh object emits DateTime.MinValue for
        /// LETTERDATE and ALLOWDATE, and string fields never assigned are passed to Utils.AddNode
        /// as null.
        /// </summary>
        public void ToXml(System.Xml.XmlNode root)
        {
            Utils.AddNode(root, "DRUGTXT", Goods);
            Utils.AddNode(root, "MNFNM", this.Producer);
            Utils.AddNode(root, "COUNTRYR", this.Country);
            Utils.AddNode(root, "SERIESNR", this.SeriesNumber);
            Utils.AddNode(root, "SPECNM", this.Spec);
            Utils.AddNode(root, "LETTERNR", this.DocNumber);
            Utils.AddNode(root, "LETTERDATE", this.DocDate);
            Utils.AddNode(root, "LABNM", this.LabName);


            Utils.AddNode(root, "UNIQSTR", this.UNIQSTR);
            Utils.AddNode(root, "FLGFALS", (int)this.FLGFALS);
            Utils.AddNode(root, "FLGALLOW", (int)this.FLGALLOW);
            Utils.AddNode(root, "ALLOWNR", this.ALLOWNR);
            Utils.AddNode(root, "ALLOWDATE", this.ALLOWDATE);
            Utils.AddNode(root, "LETTER_TYPE", this.LETTER_TYPE);

           
         }
    }
}
