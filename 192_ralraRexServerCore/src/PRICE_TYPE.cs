/*
 * A plain business object for a price type: id, name, mnemocode and the retail flag that
 * PRICE_TYPE_BL.LoadRetailPriceType filters on.
 */
using System;
using ralraRex.Interfaces;
using ralraRex.Common;

namespace ralraRex.Server.Core
{
    [Serializable]
    public class PRICE_TYPE : BusinessObject
    {
        protected Int64 idPriceType;
        protected bool isRetailPrice;
        /// <summary>
        /// Name and mnemocode start as empty strings rather than null, and isRetailPrice starts
        /// false.
        /// </summary>
        protected string name = string.Empty;
        protected string mnemocode = string.Empty;

        public PRICE_TYPE()
        {
        }

        #region Get&Set Region

        public Int64 IdPriceType
        {
            get { return idPriceType; }
            set { idPriceType = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string Mnemocode
        {
            get { return mnemocode; }
            set { mnemocode = value; }
        }

        public bool IsRetailPrice
        {
            get { return isRetailPrice; }
            set { isRetailPrice = value; }
        }

        #endregion
    }
}
