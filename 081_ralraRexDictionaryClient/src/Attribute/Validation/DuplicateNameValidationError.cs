/*
 * Asks the business layer whether the attribute duplicates an existing one, and sets the inherited
 * _message only when HasDuplicates says yes; otherwise _message is left as the base class set it.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server.Attribute;
using System;
using System.Collections.Generic;

namespace ralraRex.Dictionary.Client.Attribute.Validation
{
    class DuplicateNameValidationError: BaseValidationError
    {
        public DuplicateNameValidationError(IATTRIBUTE_BL bl, ATTRIBUTE obj)
        { 
            if(bl.HasDuplicates(obj))
            {
                _message = "Дополнительный атрибут с таким наименованием уже существует";
            }
        }

    }
}
