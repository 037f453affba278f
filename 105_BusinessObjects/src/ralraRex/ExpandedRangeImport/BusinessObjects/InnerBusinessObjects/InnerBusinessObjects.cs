/*
 * Plain data holders for two records, each exposing its key both under its own column name and as
 * the long Id of ITableEditorItem, with both properties sharing one field. There is no logic, so
 * defaults carry the behaviour: DateTime fields start at DateTime.MinValue, and each new SUBSTANCE
 * gets a freshly generated Guid.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.ExpandedRangeImport.BusinessObjects.InnerBusinessObjects
{
    /// <summary>
    /// Every field is non-nullable, so an unset ID_PARENT, LEVEL or SIGN reads 0 rather than null.
    /// </summary>
    public class ATS_CLASSIFIER : ITableEditorItem, ISynchronizeBusinessObject
    {
        // Key [numeric(18,0)]
        private long id_ats_classifier;
        public long ID_ATS_CLASSIFIER
        {
            get { return id_ats_classifier; }
            set { id_ats_classifier = value; }
        }

        #region ITableEditorItem Members

        /// <summary>
        /// Reads and writes the same field as ID_ATS_CLASSIFIER, so an assignment through either
        /// property shows through the other.
        /// </summary>
        public long Id
        {
            get { return id_ats_classifier; }
            set { id_ats_classifier = value; }
        }

        #endregion

        // [nvarchar(300)]
        private String name;
        public String NAME
        {
            get { return name; }
            set { name = value; }
        }

        // [nvarchar(10)]
        private String mnemocode;
        public String MNEMOCODE
        {
            get { return mnemocode; }
            set { mnemocode = value; }
        }

        // [numeric(18,0)]
        private long id_parent;
        public long ID_PARENT
        {
            get { return id_parent; }
            set { id_parent = value; }
        }

        // [tinyint]
        private byte level;
        public byte LEVEL
        {
            get { return level; }
            set { level = value; }
        }

        // [tinyint]
        private byte sign;
        public byte SIGN
        {
            get { return sign; }
            set { sign = value; }
        }

        /// <summary>
        /// Not nullable, so a record that was never marked deleted reads DateTime.MinValue instead
        /// of null.
        /// </summary>
        private DateTime date_deleted = DateTime.MinValue;
        public DateTime DATE_DELETED
        {
            get { return date_deleted; }
            set { date_deleted = value; }
        }
    }
    public class SUBSTANCE : ITableEditorItem, ISynchronizeBusinessObject
    {
        // Key [numeric(18,0)]
        private long id_substance;
        public long ID_SUBSTANCE
        {
            get { return id_substance; }
            set { id_substance = value; }
        }

        #region ITableEditorItem Members

        /// <summary>
        /// Shares its backing field with ID_SUBSTANCE.
        /// </summary>
        public long Id
        {
            get { return id_substance; }
            set { id_substance = value; }
        }

        #endregion

        // [uniqueidentifier]
        private Guid id_substance_global = Guid.NewGuid();
        /// <summary>
        /// The backing field is initialised with Guid.NewGuid(), so every new SUBSTANCE carries its
        /// own random value. An object standing for an existing record keeps that fresh value until
        /// ID_SUBSTANCE_GLOBAL is assigned.
        /// </summary>
        public Guid ID_SUBSTANCE_GLOBAL
        {
            get { return id_substance_global; }
            set { id_substance_global = value; }
        }

        // [nvarchar(255)]
        private String name;
        public String NAME
        {
            get { return name; }
            set { name = value; }
        }

        // [nvarchar(255)]
        private String name_lat;
        public String NAME_LAT
        {
            get { return name_lat; }
            set { name_lat = value; }
        }

        // [nvarchar(10)]
        private String mnemocode;
        public String MNEMOCODE
        {
            get { return mnemocode; }
            set { mnemocode = value; }
        }

        // [nvarchar(255)]
        private String federal_code;
        public String FEDERAL_CODE
        {
            get { return federal_code; }
            set { federal_code = value; }
        }

        // [numeric(18,0)]
        private long cod_code;
        /// <summary>
        /// Non-nullable, so an unset value reads 0.
        /// </summary>
        public long COD_CODE
        {
            get { return cod_code; }
            set { cod_code = value; }
        }

        // [datetime]
        private DateTime date_insert = DateTime.MinValue;
        /// <summary>
        /// Like DATE_MODIFIED and DATE_DELETED, starts at DateTime.MinValue rather than null.
        /// </summary>
        public DateTime DATE_INSERT
        {
            get { return date_insert; }
            set { date_insert = value; }
        }

        // [datetime]
        private DateTime date_modified = DateTime.MinValue;
        public DateTime DATE_MODIFIED
        {
            get { return date_modified; }
            set { date_modified = value; }
        }

        // [datetime]
        private DateTime date_deleted = DateTime.MinValue;
        public DateTime DATE_DELETED
        {
            get { return date_deleted; }
            set { date_deleted = value; }
        }
    }
}
