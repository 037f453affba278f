/*
 * Controller shared by the current account grid actions. Each action builds one from the grid and
 * the contractor id read from the grid's @ID_CONTRACTOR parameter. The controller forwards load,
 * save, delete and restore to its business logic object, and passes the contractor id only when
 * loading. Editing is refused for deleted or primary accounts. Validation collects an
 * empty-account error and two length warnings.
 */
using System;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Client.CurrentAccount.Validation;
using ralraRex.Dictionary.Server;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.CurrentAccount
{
  public class CurrentAccountController : BaseObjectController
  {
    private readonly long _idContractor;

    private readonly CURRENT_ACCOUNT_BL _bl;

    public CurrentAccountController(IGridController gridController, long idContractor)
      : base(gridController)
    {
      // Each controller creates its own business logic object.
      _bl = new CURRENT_ACCOUNT_BL();
      _idContractor = idContractor;
    }
    
    public override bool CanNavigate
    {
      get { return false; }
    }

    public override BaseForm EditForm
    {
      get { return new CurrentAccountForm(); }
    }

    public override string LockResourceCode
    {
      get { return "CURRENT_ACCOUNT"; }
    }

    public override bool Lockable
    {
      get { return false; }
    }

    /// <summary>
    /// Every account action calls this before constructing the controller.
    /// </summary>
    public static long GetIdContractor(IGridController gridController)
    {
      return Utils.GetLong(gridController.GetParameterValue("@ID_CONTRACTOR"));
    }
    
    public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
    {
      // Insert mode or a missing row gives an empty guid; for example, in edit mode with a row
      // whose Guid is G, G is loaded.
      var rowGuid = editMode == EEditMode.InsertMode || dataRowItem == null ? Guid.Empty : dataRowItem.Guid;
      // An empty guid outside insert mode means there is no row to edit, so null is returned
      // without calling the business logic.
      if (rowGuid == Guid.Empty && editMode != EEditMode.InsertMode)
      {
        return null;
      }
      // In insert mode the empty guid is passed together with the contractor id.
      return _bl.Load(rowGuid, _idContractor);
    }

    public override bool CanModifyObject(IBusinessObject editObject)
    {
      var obj = (CURRENT_ACCOUNT)editObject;
      // An unset DATE_DELETED is DateTime.MinValue, so an account is modifiable only when it is
      // not deleted and not primary; DeleteAccount enables itself by the same test.
      return obj.DATE_DELETED == DateTime.MinValue && !obj.IS_PRIMARY;
    }

    public bool Validate(IBusinessObject obj)
    {
      CURRENT_ACCOUNT account = (CURRENT_ACCOUNT)obj;
      ValidationArgs args = new ValidationArgs(account);

      args.AddError(new AccountEmptyValidationError(account));
      args.AddError(new AccountLengthValidationWarning(account));
      args.AddError(new CorrAccountLengthValidationWarning(account));

      // The outcome depends on the helper's judgement over the one error and two warnings added
      // above.
      return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(args);
    }
    
    public override void Save(IBusinessObject item)
    {
      _bl.Save((CURRENT_ACCOUNT)item);
    }

    public void Delete(DataRowItem item)
    {
      _bl.Delete(item.Guid);
    }

    public void Restore(DataRowItem item)
    {
      _bl.Restore(item.Guid);
    }
  }
}
