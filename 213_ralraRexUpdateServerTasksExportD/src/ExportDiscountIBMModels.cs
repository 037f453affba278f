/*
 * Defines the XML layouts for the discount program exports, mapped with System.Xml.Serialization
 * attributes: monthly and daily transaction files, each made of documents holding lines, and a
 * pharmacy directory file. Every property maps to an element of the same upper-case name. The
 * monthly and daily classes reuse the element names DOCLINE, LINES and DOCUMENT but carry
 * different fields. Reference-type properties left null are not written by XmlSerializer, while
 * int, long and decimal properties are written even when zero.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.UpdateServer.Tasks.ExportDiscountIBM
{
    /// <summary>
    /// One transaction line of a monthly document. XmlRoot applies only when this class is
    /// serialized on its own; nested inside LINES_MONTHLY, the element name comes from the
    /// XmlElement attribute on the list.
    /// </summary>
    [XmlRoot(ElementName="DOCLINE")]
    public class DOCLINE_MONTHLY {

        [XmlElement(ElementName="LINE")]
        public long LINE { get; set; }
       
        [XmlElement(ElementName="PROGRAMFLAG")]
        public string PROGRAMFLAG { get; set; }
        
        [XmlElement(ElementName="PHARMACYINN")]
        public string PHARMACYINN { get; set; }
        
        [XmlElement(ElementName="PHARMACYCODE")]
        public string PHARMACYCODE { get; set; }
        
        [XmlElement(ElementName="DISTRIBUTORINN")]
        public string DISTRIBUTORINN { get; set; }
        
        [XmlElement(ElementName="CARDNUMBER")]
        public string CARDNUMBER { get; set; }
        
        /// <summary>
        /// Kept as text, so the date format is whatever the code that fills the object puts in.
        /// </summary>
        [XmlElement(ElementName="OPERDATE")]
        public string OPERDATE { get; set; }
        
        [XmlElement(ElementName="PRODUCTCODE")]
        public string PRODUCTCODE { get; set; }
        
        [XmlElement(ElementName="QUANTITY")]
        public int QUANTITY { get; set; }
       
        /// <summary>
        /// XmlSerializer writes decimals in invariant form, with a dot separator, whatever the
        /// machine culture.
        /// </summary>
        [XmlElement(ElementName="AMOUNTTOTAL")]
        public decimal AMOUNTTOTAL { get; set; }
       
        [XmlElement(ElementName="DISCOUNT")]
        public decimal DISCOUNT { get; set; }
      
        [XmlElement(ElementName="PRICE")]
        public decimal PRICE { get; set; }

        /// <summary>
        /// The price-without-VAT, VAT amount, VAT discount and VAT percent fields exist only in the
        /// monthly line, not in DOCLINE_DAILY.
        /// </summary>
        [XmlElement(ElementName="PRICEMINUSNDS")]
        public decimal PRICEMINUSNDS { get; set; }
        
        [XmlElement(ElementName="AMOUNTNDS")]
        public decimal AMOUNTNDS { get; set; }
        
        [XmlElement(ElementName="DISCOUNTNDS")]
        public decimal DISCOUNTNDS { get; set; }
        
        [XmlElement(ElementName="PERCENTNDS")]
        public int PERCENTNDS { get; set; }
    }

    [XmlRoot(ElementName="LINES")]
    public class LINES_MONTHLY {

        /// <summary>
        /// XmlElement on a list writes each item as a repeated DOCLINE element directly inside
        /// LINES, with no extra wrapper element. A null list writes no DOCLINE elements.
        /// </summary>
        [XmlElement(ElementName="DOCLINE")]
        public List<DOCLINE_MONTHLY> DOCLINE { get; set; }
    }

    [XmlRoot(ElementName="DOCUMENT")]
    public class DOCUMENT_MONTHLY {

        [XmlElement(ElementName="DOCNUMBER")]
        public string DOCNUMBER { get; set; }
     
        /// <summary>
        /// Not computed from LINES. The code that fills the object has to set it to match the
        /// number of lines.
        /// </summary>
        [XmlElement(ElementName="COUNTLINES")]
        public int COUNTLINES { get; set; }
        
        [XmlElement(ElementName="LINES")]
        public LINES_MONTHLY LINES { get; set; }
    }

    [XmlRoot(ElementName="MONTHLYTRANSACTIONS")]
    public class MONTHLYTRANSACTIONS {
 
        [XmlElement(ElementName="VERSION")]
        public string VERSION { get; set; }
  
        [XmlElement(ElementName="PHARMACYCHAINCODE")]
        public string PHARMACYCHAINCODE { get; set; }
 
        /// <summary>
        /// Documents repeat directly under the MONTHLYTRANSACTIONS root, one DOCUMENT element per
        /// list item.
        /// </summary>
        [XmlElement(ElementName="DOCUMENT")]
        public List<DOCUMENT_MONTHLY> DOCUMENT { get; set; }
    }
    
    /// <summary>
    /// One directory entry. The pharmacy directory task puts an empty string into every null field,
    /// so all twelve elements appear in the output.
    /// </summary>
    [XmlRoot(ElementName="PHARMACY")]
    public class PHARMACY {

        [XmlElement(ElementName="CODE")]
        public string CODE { get; set; }
        
        [XmlElement(ElementName="INN")]
        public string INN { get; set; }
       
        [XmlElement(ElementName="LEGALENTITY")]
        public string LEGALENTITY { get; set; }
        
        [XmlElement(ElementName="NUM")]
        public string NUM { get; set; }

        [XmlElement(ElementName="NAME")]
        public string NAME { get; set; }
        
        [XmlElement(ElementName="CITY")]
        public string CITY { get; set; }
        
        [XmlElement(ElementName="ADDRESS")]
        public string ADDRESS { get; set; }
       
        [XmlElement(ElementName="METRO")]
        public string METRO { get; set; }
        
        [XmlElement(ElementName="CONTACTPERSON")]
        public string CONTACTPERSON { get; set; }
       
        [XmlElement(ElementName="PHONES")]
        public string PHONES { get; set; }
       
        [XmlElement(ElementName="WORKTIME")]
        public string WORKTIME { get; set; }
       
        [XmlElement(ElementName="DESCRIPTION")]
        public string DESCRIPTION { get; set; }
    }
    
    [XmlRoot(ElementName="PHARMACIES")]
    public class PHARMACIES {

        [XmlElement(ElementName="CHAINCODE")]
        public string CHAINCODE { get; set; }
        
        /// <summary>
        /// The directory task sets this from the row count of the query result, which equals the
        /// number of PHARMACY items.
        /// </summary>
        [XmlElement(ElementName="COUNT")]
        public int COUNT { get; set; }
        
        [XmlElement(ElementName="PHARMACY")]
        public List<PHARMACY> PHARMACY { get; set; }
    }
    
    
    /// <summary>
    /// Daily line: it adds cash register and shift numbers and drops the program flag, distributor
    /// INN and VAT fields of the monthly line.
    /// </summary>
    [XmlRoot(ElementName="DOCLINE")]
    public class DOCLINE_DAILY {

        [XmlElement(ElementName="LINE")]
        public long LINE { get; set; }
       
        [XmlElement(ElementName="PHARMACYINN")]
        public string PHARMACYINN { get; set; }
        
        [XmlElement(ElementName="PHARMACYCODE")]
        public string PHARMACYCODE { get; set; }
        
        [XmlElement(ElementName="CARDNUMBER")]
        public string CARDNUMBER { get; set; }
        
        [XmlElement(ElementName="OPERDATE")]
        public string OPERDATE { get; set; }
        
        [XmlElement(ElementName="CASHREGISTERNUMBER")]
        public string CASHREGISTERNUMBER { get; set; }
        
        [XmlElement(ElementName="SHIFTNUMBER")]
        public string SHIFTNUMBER { get; set; }
        
        [XmlElement(ElementName="PRODUCTCODE")]
        public string PRODUCTCODE { get; set; }
        
        [XmlElement(ElementName="QUANTITY")]
        public int QUANTITY { get; set; }
        
        [XmlElement(ElementName="AMOUNTTOTAL")]
        public decimal AMOUNTTOTAL { get; set; }
        
        [XmlElement(ElementName="DISCOUNT")]
        public decimal DISCOUNT { get; set; }
        
        [XmlElement(ElementName="PRICE")]
        public decimal PRICE { get; set; }
    }

    [XmlRoot(ElementName="LINES")]
    public class LINES_DAILY {

        [XmlElement(ElementName="DOCLINE")]
        public List<DOCLINE_DAILY> DOCLINE { get; set; }
    }
    
    [XmlRoot(ElementName="DOCUMENT")]
    public class DOCUMENT_DAILY {
      
        [XmlElement(ElementName="DOCNUMBER")]
        public string DOCNUMBER { get; set; }
        
        [XmlElement(ElementName="COUNTLINES")]
        public int COUNTLINES { get; set; }
        
        [XmlElement(ElementName="LINES")]
        public LINES_DAILY LINES { get; set; }
    }
    
    /// <summary>
    /// Daily root: the same VERSION, PHARMACYCHAINCODE and repeated DOCUMENT layout as
    /// MONTHLYTRANSACTIONS, built on the daily document and line classes.
    /// </summary>
    [XmlRoot(ElementName="DAILYTRANSACTIONS")]
    public class DAILYTRANSACTIONS {

        [XmlElement(ElementName="VERSION")]
        public string VERSION { get; set; }
        
        [XmlElement(ElementName="PHARMACYCHAINCODE")]
        public string PHARMACYCHAINCODE { get; set; }
        
        [XmlElement(ElementName="DOCUMENT")]
        public List<DOCUMENT_DAILY> DOCUMENT { get; set; }
    }
}
