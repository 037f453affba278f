/*
 * Binds the OperationPermission business object to the OPERATION_PERMISSION table and view through
 * the base data-access class, with a GoodMapper and named descriptors.
 */
using ralraRex.Interfaces;
using ralraRex.Common;
using ralraRex.Security.BusinessObjects;
using ralraRex.Security.BusinessObjects.Interfaces;


namespace ralraRex.Security.BusinessLogic
{
    /// <summary>
    ///  ласс  реализует абстрактные методы базового класса,
    /// необходимые дл€ работы с данными.
    /// </summary>
    public class OperationPermission_DALC : DALCBase
    {

        public OperationPermission_DALC()
            : base(typeof (OperationPermission), "OPERATION_PERMISSION", "OPERATION_PERMISSION")
        {
            base.mapper = new GoodMapper();
            // Of the data-access classes here, only this one sets useNamedDescriptors; the others
            // leave it unset.
            useNamedDescriptors = true;
        }
    }
}
