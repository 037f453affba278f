/*
 * Declares the attribute business-logic contract: loading one attribute by id (optionally as a
 * copy), duplicate checks, saving, restoring and deleting rows, and bulk editing and saving of
 * values for object lists.
 */
using System;
using System.Collections.Generic;
using ralraRex.MetaData.Core;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Client;


namespace ralraRex.Dictionary.Server.Attribute
{
    public interface IATTRIBUTE_BL
    {
        ATTRIBUTE Load(Guid id, Boolean isCopy);

        Boolean HasDuplicates(ATTRIBUTE attribute);

        void Restore(DataRowItem dataRowItem);

        void Save(ATTRIBUTE obj);

        void Delete(DataRowItem dataRowItem);

        List<ATTRIBUTE> ValuesEdit(List<Guid> list, String mnemocode);

        void ValuesSave(List<ATTRIBUTE> attributes, List<Guid> objects);
    }
}
