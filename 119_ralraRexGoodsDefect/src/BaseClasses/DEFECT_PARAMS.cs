/*
 * Holds one imported defect record in ten fields with public properties, and builds it from the
 * current row of a data reader through a DefectColumnsMapping. FromDataReader asks the mapping for
 * each field by its DefectImportField key and converts the value to int, string or DateTime. A
 * field that the mapping lacks comes back as 0, null or DateTime.MinValue. GetProperty lets
 * callers reach the property for an import field by reflection, so enum values, property names and
 * the name strings there must stay in step.
 */
using System;
using System.Text;
using System.Data;
using System.Reflection;

namespace ralraRex.GoodsDefect.BaseClasses
{
    public class DEFECT_PARAMS
    {
        #region Fields
        private int number;
        private string drugtxt;
        private string mnfnm;
        private string countryr;
        private string seriesnr;
        private string specnm;
        private string letternr;
        /// <summary>
        /// Holds DateTime.MinValue when the source row gives no date, or no usable one.
        /// </summary>
        private DateTime letterdate;
        private string orderer;
        private string supplier; 
        #endregion
        #region Properties


        public string SUPPLIER
        {
            get { return supplier; }
            set { supplier = value; }
        }

        public string ORDERER
        {
            get { return orderer; }
            set { orderer = value; }
        }

        public int NUMBER
        {
          get { return number; }
          set { number = value; }
        }
        public string DRUGTXT
        {
          get { return drugtxt; }
          set { drugtxt = value; }
        }
        public string MNFNM
        {
          get { return mnfnm; }
          set { mnfnm = value; }
        }
        
        public string COUNTRYR
        {
          get { return countryr; }
          set { countryr = value; }
        }
        public string SERIESNR
        {
          get { return seriesnr; }
          set { seriesnr = value; }
        }
        public string SPECNM
        {
          get { return specnm; }
          set { specnm = value; }
        }
        public string LETTERNR
        {
          get { return letternr; }
          set { letternr = value; }
        }
        public DateTime LETTERDATE
        {
          get { return letterdate; }
          set { letterdate = value; }
        }
        #endregion

        /// <summary>
        /// Reads whatever row the reader is on now, so the caller must call Read before this. Each
        /// value is fetched by the column index that the mapper holds for that field.
        /// DefectColumnsMapping.Default has no LETTERDATE entry, so with it letterdate always ends
        /// up as DateTime.MinValue.
        /// </summary>
        public static DEFECT_PARAMS FromDataReader(IDataReader reader, DefectColumnsMapping mapper)
        {
            return new DEFECT_PARAMS
                {
                    number = mapper.GetInt(reader, DefectImportField.NUMBER),
                    drugtxt = mapper.GetString(reader, DefectImportField.DRUGTXT),
                    mnfnm = mapper.GetString(reader, DefectImportField.MNFNM),
                    countryr = mapper.GetString(reader, DefectImportField.COUNTRYR),
                    seriesnr = mapper.GetString(reader, DefectImportField.SERIESNR),
                    specnm = mapper.GetString(reader, DefectImportField.SPECNM),
                    letternr = mapper.GetString(reader, DefectImportField.LETTERNR),
                    letterdate = mapper.GetDate(reader, DefectImportField.LETTERDATE),
                    orderer = mapper.GetString(reader, DefectImportField.ORDERER),
                    supplier = mapper.GetString(reader, DefectImportField.SUPPLIER)
                };
        }

        /// <summary>
        /// Finds each property by a literal name through Type.GetProperty. Renaming a property
        /// without changing its string here makes this method return null rather than fail. An enum
        /// value with no case here throws ArgumentOutOfRangeException.
        /// </summary>
        public static System.Reflection.PropertyInfo GetProperty(DefectImportField type)
        {
            switch (type)
            {
                case DefectImportField.COUNTRYR:
                    return typeof(DEFECT_PARAMS).GetProperty("COUNTRYR");
                case DefectImportField.DRUGTXT:
                    return typeof(DEFECT_PARAMS).GetProperty("DRUGTXT");
                case DefectImportField.LETTERDATE:
                    return typeof(DEFECT_PARAMS).GetProperty("LETTERDATE");
                case DefectImportField.LETTERNR:
                    return typeof(DEFECT_PARAMS).GetProperty("LETTERNR");
                case DefectImportField.MNFNM:
                    return typeof(DEFECT_PARAMS).GetProperty("MNFNM");
                case DefectImportField.NUMBER:
                    return typeof(DEFECT_PARAMS).GetProperty("NUMBER");
                case DefectImportField.SERIESNR:
                    return typeof(DEFECT_PARAMS).GetProperty("SERIESNR");
                case DefectImportField.SPECNM:
                    return typeof(DEFECT_PARAMS).GetProperty("SPECNM");
                case DefectImportField.SUPPLIER:
                    return typeof(DEFECT_PARAMS).GetProperty("SUPPLIER");
                case DefectImportField.ORDERER:
                    return typeof(DEFECT_PARAMS).GetProperty("ORDERER");
                default:
                    throw new ArgumentOutOfRangeException("type");
            }
        }

    }
}
