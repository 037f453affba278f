/*
 * Controller behind the automatic request dialog. Load takes an AUTO_REQUEST from the business
 * layer and restores the access point and grouping flag from the registry. Save stores both
 * settings back, then works through the templates in order, creating a calculation for each and,
 * if requested, a supplier request from it. After that it may build one summary request and export
 * it. Editing locks the "AUTO_REQUEST" resource, and navigation is turned off.
 */
using System;
using System.Collections.Generic;
using ralraRex.MetaData.Client;
using ralraRex.CommonEx.Base.ObjectController;

using ralraRex.MetaData.Core;
using ralraRex.Request.Summary.BusinessObjects;
using ralraRex.Request.Summary.Server;
using ralraRex.MetaData;
using System.Xml;
using ralraRex.Request.Calculation;
using ralraRex.Request.Client;
using ralraRex.Request.Calculation.BusinessObjects;
using ralraRex.Request.BusinessObjects;
using ralraRex.Request.Calculation.Client;

namespace ralraRex.Request.Summary.Client
{
    public class AutoRequestController: BaseObjectController
    {
        AUTO_REQUEST_BL bl = new AUTO_REQUEST_BL();

        /// <summary>
        /// No grid controller is attached, because the dialog is opened from a module rather than
        /// from a grid row.
        /// </summary>
        public AutoRequestController():base(null)
        { }

        public override bool CanModifyObject(IBusinessObject editObject)
        {
            return true;
        }

        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
        {
            AUTO_REQUEST res = bl.Load();

            // A missing registry value gives null, so the access point falls back to an empty
            // string.
            res.ACCESS_POINT = Utils.RegistryLoad("AutoRequest$AccessPoint", null) ?? string.Empty;
            res.IS_GROUP = Utils.GetBool(Utils.RegistryLoad("AutoRequest$IsGroup",null));

            return res;
        }

        public override BaseForm EditForm
        {
            get { return new AutoRequestForm(); }
        }

        public override bool CanNavigate
        {
            get
            {
                return false;
            }
        }

        public override bool Lockable
        {
            get 
            {
                return true;
            }
        }

        public override string LockResourceCode
        {
            get
            {
                return "AUTO_REQUEST";
            }
        }

        public override void Save(IBusinessObject item)
        {
            AUTO_REQUEST params_container = (AUTO_REQUEST)item;

            Utils.RegistrySave("AutoRequest$AccessPoint", params_container.ACCESS_POINT);
            // Written as the text of a bool and read back through Utils.GetBool in Load.
            Utils.RegistrySave("AutoRequest$IsGroup", params_container.IS_GROUP.ToString());

            // A template whose calculation is rejected yields null, so no request is built for it
            // even when NEW_REQUEST is set.
            foreach (DataRowItem dri in params_container.Templates)
            {
                REQUEST_CALCULATION rc = MakeNewRequestCalculation(params_container, dri);

                if (rc != null)
                {
                    if (params_container.NEW_REQUEST)
                    {
                        MakeNewRequest(rc, params_container.IS_GROUP);
                    }
                }
            }

            // The summary is attempted whether or not any template produced a calculation.
            if (params_container.NEW_REQUEST_SUMMARY)
            {
                REQUEST rs = MakeNewRequestSummary(params_container);
                if (params_container.EXPORT_REQUEST_SUMMARY && rs != null)
                {
                    ExportRequest(params_container, rs);
                }
            }
        }

        private void ExportRequest(AUTO_REQUEST ar, REQUEST rs)
        {
            // The summary controller is used through its RequestObjectController base for the
            // export call.
            RequestObjectController ctrl = new RequestSummaryObjectController(null);

            ctrl.ExportRequest(
                new DataRowItem(0, rs.ID_REQUEST, string.Empty, string.Empty),
                ar.ACCESS_POINT
                );


        }

        /// <summary>
        /// Loads a new summary request in insert mode, sets its store, supplier and centralized
        /// flag, and drops lines with QTY at or below zero. For example, with quantities 5, 0 and
        /// -2 only the line with 5 remains, so the request is saved, processed and returned. If no
        /// lines remain, nothing is saved and null is returned, which also prevents an export.
        /// </summary>
        private REQUEST MakeNewRequestSummary(AUTO_REQUEST obj)
        {
            RequestSummaryObjectController rsc = new RequestSummaryObjectController(null);
            REQUEST r = (REQUEST)rsc.Load(new DataRowItem(), EEditMode.Insert);

            r.ID_STORE = obj.ID_STORE;
            r.ID_CONTRACTOR = obj.ID_CONTRACTOR;
            r.CENTRALIZED = obj.IS_CENTRALIZED;

            r.Items.RemoveAll(i => i.QTY <= 0);

            if (r.Items.Count > 0)
            {
                rsc.Save(r);
                rsc.Proc(new DataRowItem(0, r.ID_REQUEST, string.Empty, string.Empty));
                return r;
            }

            return null;
        }

        /// <summary>
        /// Builds a request for the calculation's supplier and store from the calculation's items,
        /// keeping only positive quantities. It is saved and processed only when at least one item
        /// remains; otherwise it is discarded without notice.
        /// </summary>
        private void MakeNewRequest(REQUEST_CALCULATION rc, bool is_group)
        {
            RequestObjectController rc_ctrl = new RequestObjectController(null);

            REQUEST r = (REQUEST)rc_ctrl.Load(new DataRowItem(), EEditMode.Insert);
            r.ID_CONTRACTOR = rc.ID_CONTRACTOR;
            r.ID_STORE = rc.REQUEST_STORE;
            r.GROUP_WHEN_EXPORT = is_group;

            List<REQUEST_ITEM> list = rc_ctrl.LoadItemsFromCalculation(rc.ID_REQUEST_CALCULATION, r.ID_CONTRACTOR, r.ID_STORE);
            list.RemoveAll(i => i.QTY <= 0);

            r.Items.AddRange(list);

            if (r.Items.Count > 0)
            {
                rc_ctrl.Save(r);

                rc_ctrl.Proc(new DataRowItem(0, r.ID_REQUEST, string.Empty, string.Empty));
            }
        }

        /// <summary>
        /// Copies the template, clears IS_TEMPLATE so the copy is stored as an ordinary
        /// calculation, and adds the run's periods to its parsed parameters before calculating
        /// needs. It returns null, saving nothing, when a warning is reported or no items result.
        /// </summary>
        private REQUEST_CALCULATION MakeNewRequestCalculation(AUTO_REQUEST obj, DataRowItem dri)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, external entities and DTDs referenced by the parameter XML are not
            // fetched.
            doc.XmlResolver = null;

            RequestCalculationTemplateController rctc = new RequestCalculationTemplateController();
            REQUEST_CALCULATION rc = (REQUEST_CALCULATION)rctc.Load(dri, EEditMode.CopyTo);
            rc.IS_TEMPLATE = false;

            // Malformed parameter XML makes LoadXml throw, which aborts Save part way through the
            // templates.
            doc.LoadXml(rc.PARAMETERS);

            RequestCalculationParams request_params = new RequestCalculationParams();
            request_params.FromXml(doc, true);

            // The same Periods instance is added to every template's parameter list.
            request_params.Parameters.Add(obj.Periods);
            
            rc.RequestParams = request_params;

            string WarningString;
            rctc.CalcNeeds(rc, request_params, out WarningString);

            // Any warning rejects the calculation, even if items were computed.
            if (!string.IsNullOrEmpty(WarningString))
            {
                return null;
            }

            if (rc.ITEMS.Count == 0)
            {
                return null;
            }


            // Saved only after both checks pass.
            rctc.Save(rc);

            return rc;
        }
    }
}
