/*
 * Folder data access bound to the Security Folder type, with "FOLDER" passed as both names and
 * GoodMapper set as its mapper.
 */
using System.Collections.Generic;
using ralraRex.Common;

namespace ralraRex.Dictionary.Server
{
    public class FOLDER_DALC : DALCBase
    {
        public FOLDER_DALC()
            : base(typeof(ralraRex.Security.BusinessObjects.Folder), "FOLDER", "FOLDER")
        {
            mapper = new GoodMapper();
        }
    }
}
