using ralraRex.Common;
using ralraRex.Interfaces;

namespace ralraRex.Dictionary.Server
{
    /// <summary>
    /// Справочник действующих веществ.
    /// </summary>
    [DisplayNameEx("Действующие вещества")]
    public class SUBSTANCE_BL : BusinessLogicBase
    {
        private SUBSTANCE_DALC dalc = new SUBSTANCE_DALC();

        public override DALCBase mainDALC
        {
            get { return dalc; }
        }

        /// <summary>
        /// Действующее вещество по его ключу (null, если такого нет).
        /// </summary>
        [OperationSecurityType(OperationSecurityTypes.Read)]
        public DomainObject Load(long itemId)
        {
            return (DomainObject)dalc.GetObject(itemId);
        }
    }
}
