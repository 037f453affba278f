/*
 * Maps each import field to a zero-based column ordinal in a data reader and converts what it
 * finds there with ImportUtils. Default supplies a fixed layout of nine columns with no LETTERDATE
 * entry.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;

namespace ralraRex.GoodsDefect.BaseClasses
{
    public class DefectColumnsMapping
    {
        private readonly Dictionary<DefectImportField, int> columnsMap;
        public Dictionary<DefectImportField, int> ColumnsMap
        {
            get { return columnsMap; }
        }


        /// <summary>
        /// Leaves ColumnsMap null.
        /// </summary>
        protected DefectColumnsMapping() { }

        public DefectColumnsMapping(Dictionary<DefectImportField, int> columnsMap)
        {
            this.columnsMap = columnsMap;
        }

        /// <summary>
        /// Builds a new instance on each access, so a caller can change its dictionary without
        /// affecting others. For example, SUPPLIER is read from ordinal 4, the fifth column.
        /// </summary>
        public static DefectColumnsMapping Default
        {
            get
            {
                return new DefectColumnsMapping(new Dictionary<DefectImportField, int>
                    {
                        { DefectImportField.NUMBER, 0},
                        { DefectImportField.DRUGTXT, 1},
                        { DefectImportField.MNFNM, 2},
                        { DefectImportField.COUNTRYR, 3},
                        { DefectImportField.SUPPLIER, 4},
                        { DefectImportField.ORDERER, 5},
                        { DefectImportField.SERIESNR, 6},
                        { DefectImportField.SPECNM, 7},
                        { DefectImportField.LETTERNR, 8}
                    });
            }
        }

        /// <summary>
        /// Returns null both for an unmapped field and for an ordinal outside 0..FieldCount-1, such
        /// as 8 on a six-column reader. DBNull is passed through. The typed getters below then
        /// produce 0, null or DateTime.MinValue.
        /// </summary>
        public object GetValue(IDataReader reader, DefectImportField field)
        {
            if (!columnsMap.ContainsKey(field))
                return null;
            int fieldNumber = columnsMap[field];
            if (fieldNumber < 0 || fieldNumber >= reader.FieldCount)
                return null;
            return reader.GetValue(fieldNumber);
        }

        public DateTime GetDate(IDataReader reader, DefectImportField field)
        {
            object value = GetValue(reader, field);
            return ImportUtils.GetDate(value);
        }

        public string GetString(IDataReader reader, DefectImportField field)
        {
            object value = GetValue(reader, field);
            return ImportUtils.GetString(value);
        }

        public int GetInt(IDataReader reader, DefectImportField field)
        {
            object value = GetValue(reader, field);
            return ImportUtils.GetInt(value);
        }

    }
}
