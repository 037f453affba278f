/*
 * Holds the error-reporting settings of a replication configuration: two access-point strings, a
 * day count and a local folder path. ToXml writes the four values as children of a given node,
 * FromObj and Set copy values in from another instance, and Clone makes a new one.
 */
using ralraRex.MetaData.Core;
using System;
using System.Xml;

namespace ReplicationLib.ReplConfig
{
    public class REPLICATION_ERROR_SETTINGS : ICloneable
    {
        private string ap_error;
        private string ap_critical_error;
        private int critical_error_days;
        private string local_repository_folder;

        [TableField]
        public string AP_ERROR
        {
            get { return ap_error; }
            set { ap_error = value; }
        }

        [TableField]
        public string AP_CRITICAL_ERROR
        {
            get { return ap_critical_error; }
            set { ap_critical_error = value; }
        }

        [TableField]
        public int CRITICAL_ERROR_DAYS
        {
            get { return critical_error_days; }
            set { critical_error_days = value; }
        }

        [TableField]
        public string LOCAL_REPOSITORY_FOLDER
        {
            get { return local_repository_folder; }
            set { local_repository_folder = value; }
        }

        public void ToXml(XmlNode root)
        {
            Utils.AddNode(root, "AP_ERROR", ap_error);
            Utils.AddNode(root, "AP_CRITICAL_ERROR", ap_critical_error);
            Utils.AddNode(root, "CRITICAL_ERROR_DAYS", critical_error_days);
            Utils.AddNode(root, "LOCAL_REPOSITORY_FOLDER", local_repository_folder);
        }

        /// <summary>
        /// Ignores a null source. Otherwise it assigns the values through the properties, and null
        /// strings are copied as null.
        /// </summary>
        public void FromObj(REPLICATION_ERROR_SETTINGS settings)
        {
            if (settings == null)
                return;
            this.AP_ERROR = settings.AP_ERROR;
            this.AP_CRITICAL_ERROR = settings.AP_CRITICAL_ERROR;
            this.CRITICAL_ERROR_DAYS = settings.CRITICAL_ERROR_DAYS;
            this.LOCAL_REPOSITORY_FOLDER = settings.LOCAL_REPOSITORY_FOLDER;
        }

        /// <summary>
        /// MemberwiseClone alone gives an independent copy, because every field is a string or an
        /// int.
        /// </summary>
        public object Clone()
        {
            REPLICATION_ERROR_SETTINGS errorSettings = (REPLICATION_ERROR_SETTINGS)this.MemberwiseClone();

            return errorSettings;
        }

        /// <summary>
        /// Unlike FromObj, this uses String.Copy, which throws on null, so every string in the
        /// source must be non-null. Returns this.
        /// </summary>
        public REPLICATION_ERROR_SETTINGS Set(REPLICATION_ERROR_SETTINGS from)
        {
            this.ap_error = String.Copy(from.AP_ERROR);
            this.ap_critical_error = String.Copy(from.AP_CRITICAL_ERROR);
            this.critical_error_days = from.CRITICAL_ERROR_DAYS;
            this.local_repository_folder = String.Copy(from.LOCAL_REPOSITORY_FOLDER);

            return this;
        }
    }
}
