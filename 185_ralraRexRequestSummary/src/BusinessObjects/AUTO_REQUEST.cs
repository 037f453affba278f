/*
 * Parameter container for the automatic request run. It holds the flags choosing which steps run,
 * the store, supplier and centralized setting for the summary request, the export access point,
 * the template rows and the period parameters. AutoRequestController.Load fills it and
 * AutoRequestController.Save reads it. The object carries no real row identity: RowGuid is always
 * empty, RowId always 1 and RowText empty.
 */
using System;
using System.Collections.Generic;

using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Client;
using ralraRex.Request.Calculation.Client;

namespace ralraRex.Request.Summary.BusinessObjects
{
    [EqualityIgnore]
    public class AUTO_REQUEST: IBusinessObject
    {
        private bool is_group;
        /// <summary>
        /// Stored in the registry by the controller and copied into GROUP_WHEN_EXPORT of each new
        /// request made from a calculation.
        /// </summary>
        public bool IS_GROUP
        {
            get { return is_group; }
            set { is_group = value; }
        }

        private bool new_request;
        /// <summary>
        /// When set, Save builds a request from each calculation that a template produced.
        /// </summary>
        public bool NEW_REQUEST
        {
            get { return new_request; }
            set { new_request = value; }
        }

        private bool new_request_summary;
        /// <summary>
        /// When set, Save builds one summary request after all templates have been processed.
        /// </summary>
        public bool NEW_REQUEST_SUMMARY
        {
            get { return new_request_summary; }
            set { new_request_summary = value; }
        }

        private bool export_request_summary;
        /// <summary>
        /// Has effect only together with NEW_REQUEST_SUMMARY, and only if the summary kept at least
        /// one item.
        /// </summary>
        public bool EXPORT_REQUEST_SUMMARY
        {
            get { return export_request_summary; }
            set { export_request_summary = value; }
        }

        private long id_store;

        /// <summary>
        /// Export target, persisted in the registry by the controller and passed to ExportRequest.
        /// </summary>
        private string access_point;

        private bool is_centralized;
        public bool IS_CENTRALIZED
        {
            get { return is_centralized; }
            set { is_centralized = value; }
        }

        private long id_contractor;

        /// <summary>
        /// Read-only reference to a mutable list: callers add rows to it, and Save computes one
        /// calculation per row.
        /// </summary>
        List<DataRowItem> templates = new List<DataRowItem>();
        public List<DataRowItem> Templates
        {
            get
            {
                return templates;
            }
        }



        /// <summary>
        /// Appended to the parameters of every template before its needs are calculated.
        /// </summary>
        PeriodsParams periods = new PeriodsParams(true);
        public PeriodsParams Periods
        {
            get { return periods; }
            set { periods = value; }
        }


        /// <summary>
        /// Получатель товаров
        /// </summary>
        public long ID_STORE
        {
            get
            {
                return id_store;
            }
            set
            {
                id_store = value;
            }
        }
 
        /// <summary>
        /// Поставщик
        /// </summary>
        public long ID_CONTRACTOR
        {
            get
            {
                return id_contractor;
            }
            set
            {
                id_contractor = value;
            }
        }

        public string ACCESS_POINT
        {
            get
            {
                return access_point;
            }
            set
            {
                access_point = value;
            }
        }

        public Guid RowGuid
        {
            get
            {
                return Guid.Empty; 
            }
        }

        public long RowId
        {
            get
            {
                return 1; 
            }
        }

        public string RowText
        {
            get
            {
                return string.Empty;
            }
        }
    }
}
