/*
 * Holds the descriptive text sections for one goods item keyed by its global Guid. Every section
 * is a nullable string, and the class has no table script.
 */
using System;

namespace ralraRex.Replication.Domain
{
    public class GOODS_DESCRIPTION : IBaseRepl2Entity
    {
        public Guid ID_GOODS_GLOBAL { get; set; }
        /// <summary>
        /// No length limit is set in this class, so section length depends only on where the text
        /// is stored.
        /// </summary>
        public string INTERACTION { get; set; }
        public string SIDE_EFFECT { get; set; }
        public string COMPOSITION { get; set; }
        public string INDICATION { get; set; }
        public string DOSAGE { get; set; }
        public string LACTATION { get; set; }
        public string PHARM_ACTION { get; set; }
        public string CONTRA_INDICATION { get; set; }
        public string OVER_DOSAGE { get; set; }
        public string SPECIAL_INSTRUCTION { get; set; }
        public string GOODS_DESC { get; set; }
        public string STORING_CONDITION { get; set; }
    }
}
