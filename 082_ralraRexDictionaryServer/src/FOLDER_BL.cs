/*
 * Business logic for folders that only exposes a FOLDER_DALC as mainDALC, so all its behaviour
 * comes from BusinessLogicBase.
 */
using ralraRex.Common;
using ralraRex.Interfaces;
using System.Collections.Generic;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Dictionary.Server
{
    public class FOLDER_BL : BusinessLogicBase
    {
        private FOLDER_DALC _dalc;

        public FOLDER_BL()
            : base()
        {
            // Created in the constructor, so mainDALC is never null once the object exists.
            _dalc = new FOLDER_DALC();
        }

        public override DALCBase mainDALC
        {
            get { return _dalc; }
        }
    }
}
