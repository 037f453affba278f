/*
 * Loads, checks and saves the whole set of shift and margin coefficients as one business object.
 * Load runs a stored procedure, puts its rows into a ShiftAndMarginCoeffsSettings list and returns
 * that object for editing. Save turns the same object into XML and sends it as a single parameter
 * to a save procedure. Whether the user may edit is worked out once, when the controller is built,
 * from the user's roles and admin flag. Item validation is forwarded to the settings' ValidateItem
 * delegate, and ValidateObject gathers the list's warnings before a save.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Interfaces;
using ralraRex.MetaData.Server;

#endregion

namespace ralraRex.Dictionary.Client.ShiftAndMarginCoeffs
{
    /// <summary>
    /// Коллекция коэфицинетов и коэфициентов маржинальности
    /// </summary>
    internal class ShiftAndMarginCoeffsSettings : IBusinessObject
    {
        /// <summary>
        /// Readonly list created in the constructor with a callback that forwards each item's
        /// validation to ValidateItem.
        /// </summary>
        private readonly ValidatableList<ShiftAndMarginCoeffs> _coeffsList;

        [XmlProperty("COEFFS")]
        public ValidatableList<ShiftAndMarginCoeffs> CoeffsList
        {
            get { return _coeffsList; }
        }

        public ShiftAndMarginCoeffsSettings()
        {
            _coeffsList = new ValidatableList<ShiftAndMarginCoeffs>(OnValidateCoeffs);
        }

        /// <summary>
        /// Copies the delegate to a local before the null check, so a handler removed between the
        /// check and the call does not lead to a null call.
        /// </summary>
        private void OnValidateCoeffs(object sender, CommonEx.Base.Validation.ValidationArgs e)
        {
            var handler = ValidateItem;
            if (handler != null)
                handler(sender, e);
        }

        /// <summary>
        /// The settings act as one fixed record: an empty GUID, row id 1 and no text.
        /// </summary>
        public Guid RowGuid
        {
            get { return Guid.Empty; }
        }

        public long RowId
        {
            get { return 1; }
        }

        public string RowText
        {
            get { return null; }
        }

        /// <summary>
        /// Public delegate field that receives item validation; while it is null, OnValidateCoeffs
        /// does nothing.
        /// </summary>
        public CommonEx.Base.Validation.ValidationHandler ValidateItem;
    }

    public class ShiftAndMarginCoeffsController : BaseObjectController
    {
        private readonly bool _canModifyObject;

        public ShiftAndMarginCoeffsController(IGridController gridController, bool isAddFeatures)
            : base(gridController, isAddFeatures)
        {
            _canModifyObject = getCanModifyProp();
        }

        public ShiftAndMarginCoeffsController(IGridController gridController)
            : base(gridController)
        {
            _canModifyObject = getCanModifyProp();
        }

        public ShiftAndMarginCoeffsController(IDataService dataService, IGridController gridController)
            : base(dataService, gridController)
        {
            _canModifyObject = getCanModifyProp();
        }

        public override bool CanModifyObject(IBusinessObject editObject)
        {
            return _canModifyObject;
        }

        /// <summary>
        /// Returns true if any role linked to the current user is named "гспо" in any letter case,
        /// or if the user is an admin. For example, roles "Operator" then "ГСПО" give true at the
        /// second role and end the loop; a user with no roles gets only the admin flag.
        /// </summary>
        bool getCanModifyProp()
        {
            var securityProvider = SecurityContextEx.Context.SecurityProvider;
            List<User2Role> listUser2Role = securityProvider.User2RoleByUser(SecurityContextEx.Context.User.Id_user_global);
            bool canModify = false;
            foreach (var u in listUser2Role)
            {
                var role = securityProvider.RoleLoad(u.Id_role);
                if (role != null && role.Name.ToLower() == "гспо")
                {
                    canModify = true;
                    break;
                }
            }
            return canModify || SecurityContextEx.Context.User.Is_admin;
        }

        /// <summary>
        /// Ignores both arguments and always loads every row from PL_SHIFT_AND_MARGIN_COEFFS_LOAD
        /// into a new settings object.
        /// </summary>
        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
        {
            var reader = CustomDataService.ExecStoredProc("PL_SHIFT_AND_MARGIN_COEFFS_LOAD");
            var loader = reader.AsCustomDataServiceReader<GenericCollectionDataLoader<ShiftAndMarginCoeffs>>();
            List<ShiftAndMarginCoeffs> list = loader.Collection;
            var result = new ShiftAndMarginCoeffsSettings();
            result.CoeffsList.AddRange(list);

            return result;
        }

        public override void Save(IBusinessObject item)
        {
            // The whole settings object, including the COEFFS list, is serialized and passed as
            // NText.
            var parameter = CustomDataService.CreateNullableSqlParameter(
                "@xmldata", SqlDbType.NText, ObjectXmlSerializer.ToXml(item).InnerXml);
            CustomDataService.ExecStoredProc("USP_SHIFT_AND_MARGIN_COEFFS_SAVE", new[] { parameter }).AsNonQuery();
        }

        public override BaseForm EditForm
        {
            get
            {
                // Each read of this property creates a new, maximized form.
                return new ShiftAndMarginCoeffsSettingsForm { WindowState = FormWindowState.Maximized };
            }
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

        /// <summary>
        /// Code under which the edited object is locked, since Lockable is true.
        /// </summary>
        public override string LockResourceCode
        {
            get
            {
                return "SHIFT_AND_MARGIN_COEFFS";
            }
        }

        /// <summary>
        /// Collects summary warnings from every item in CoeffsList into one ValidationArgs, then
        /// lets the save go on with warnings but stops it on errors. The cast throws for any other
        /// IBusinessObject type.
        /// </summary>
        public bool ValidateObject(IBusinessObject item)
        {
            var settings = (ShiftAndMarginCoeffsSettings)item;
            var settingsValidationArgs = new ralraRex.CommonEx.Base.Validation.ValidationArgs(settings);
            ralraRex.CommonEx.Base.Validation.ValidationUtils.GetValidationItemSummaryWarnings(settingsValidationArgs,
                                                                                            settings.CoeffsList);
            return ralraRex.CommonEx.Base.Validation.ValidationUtils.ContinueWithWarningsAndBreakOnErrors(
                    new[]
                        {
                            settingsValidationArgs
                        }
                );
        }
    }
}
