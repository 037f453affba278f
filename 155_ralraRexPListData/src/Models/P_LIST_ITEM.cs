/*
 * A price list row plus the calculation-type enum kept in its CALC_TYPE byte. The price updater
 * builds these rows and passes them to the change logger, which gets the lot and global goods ids
 * as extra properties.
 */
using System;
using System.Collections.Generic;
using ralraRex.ChangeLog.Interfaces;

namespace ralraRex.PList.Data.Models
{
    public enum PListCalcType : byte
    {
        Invalid = 0,
        Autocalc = 1,
        Manual = 2
    }

    public class P_LIST_ITEM : IHasExtProperties
    {
        public Guid ID_P_LIST_ITEM { get; set; }
        public long ID_LOT { get; set; }
        public Guid ID_GOODS_GLOBAL { get; set; }
        public Guid ID_P_LIST { get; set; }
        public string ID_USER { get; set; }
        public byte CALC_TYPE { get; set; }
        public decimal PRICE_WITH_VAT { get; set; }
        public decimal PRICE_WITHOUT_VAT { get; set; }
        public decimal VAT { get; set; }
        public Guid ID_P_LIST_GOODS_ITEM { get; set; }

        /// <summary>
        /// Both directions are raw casts, so a stored byte above 2 reads back as an enum value with
        /// no defined name.
        /// </summary>
        public PListCalcType CalcType
        {
            get { return (PListCalcType) CALC_TYPE; }
            set { CALC_TYPE = (byte) value; }
        }

        /// <summary>
        /// A new dictionary is built on each call, so a caller may change it without affecting the
        /// item.
        /// </summary>
        public Dictionary<string, object> GetExtProperties()
        {
            return new Dictionary<string, object>
                   {
                       {"ID_LOT", ID_LOT},
                       {"ID_GOODS_GLOBAL", ID_GOODS_GLOBAL}
                   };
        }
    }
}
