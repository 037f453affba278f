/*
 * Connects cheque records to the grid's object-controller framework. It loads a cheque's business
 * object through one business-logic instance and uses ChequeForm for editing. Navigation and
 * modification are allowed, and records lock under the "CHEQUE" resource code.
 */
using System;
using System.Linq.Expressions;
using ralraRex.MetaData.Client;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Core;
using ralraRex.Cheque.Server;
using ralraRex.Dictionary.Server;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Cheque.BusinessObjects;

namespace ralraRex.Cheque.Client
{
  public class ChequeController : BaseObjectController
  {
    private _CHEQUE_BL blCh = new _CHEQUE_BL(); 

    public ChequeController(IGridController gridController) : base(gridController) {}

    public override bool CanNavigate
    {
      get { return true; }
    }

    public override BaseForm EditForm
    {
      get { return new ChequeForm(); }
    }

    public override string LockResourceCode
    {
      // This is the same resource code that ChequeProcess passes to MetaBindableLock together with
      // the cheque's Guid.
      get { return "CHEQUE"; }
    }

    public override bool Lockable
    {
      get { return true; }
    }

    public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
    {
      // Only the row's Guid is used, and the edit mode argument is ignored.
      return blCh.Load(dataRowItem.Guid);
    }

    public override void Save(IBusinessObject item)
    {
      throw new Exception("The method or operation is not implemented.");
    }

    public override bool CanModifyObject(IBusinessObject obj)
    {
      return true;
    }
  }
}
