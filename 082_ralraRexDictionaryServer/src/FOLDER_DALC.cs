using System.Collections.Generic;
using ralraRex.Common;

namespace ralraRex.Dictionary.Server
{
    public class FOLDER_DALC : DALCBase
    {
        public FOLDER_DALC()
            : base(typeof(Dictionary.BusinessObjects.FOLDER), "FOLDER", "FOLDER")
        {
            mapper = new GoodMapper();
        }
    }
}
