/*
 * Business logic for ARM_SETTING records. It adds no behaviour of its own: the constructor creates
 * an ARM_SETTING_DALC, and mainDALC hands it to BusinessLogicBase, which uses it for its data
 * operations.
 */
using ralraRex.Common;
using ralraRex.MetaData.Client;
using ralraRex.Common.Params;
using ralraRex.Interfaces;
using ralraRex.Security.BusinessObjects;
using ralraRex.Security.BusinessObjects.Interfaces;

namespace ralraRex.Security.BusinessLogic
{
    /// <summary>
    /// Business logic for ARM_SETTING.
    /// </summary>
    public class ARM_SETTING_BL : BusinessLogicBase
    {

        /// <summary>
        /// Data layer controller
        /// </summary>
        private ARM_SETTING_DALC dalc = new ARM_SETTING_DALC();

        /// <summary>
        /// .ctr
        /// </summary>
        public ARM_SETTING_BL()
        {
            this.dalc = new ARM_SETTING_DALC();
        }

        /// <summary>
        /// main DALC
        /// </summary>
        public override DALCBase mainDALC
        {
            // Every inherited data operation goes through the DALC instance returned here.
            get { return this.dalc; }
        }

    }
}
