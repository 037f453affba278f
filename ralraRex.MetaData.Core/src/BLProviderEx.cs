using System;
using System.Collections.Generic;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Выдаёт бизнес-логику по типу: один общий экземпляр на тип в процессе, созданный при
    /// первом обращении.
    /// </summary>
    public class BLProviderEx
    {
        private static readonly BLProviderEx instance = new BLProviderEx();

        private readonly Dictionary<Type, object> bls = new Dictionary<Type, object>();

        protected BLProviderEx()
        {
        }

        public static BLProviderEx Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Экземпляр бизнес-логики типа type.
        /// </summary>
        public object GetBL(Type type)
        {
            if (type == null)
                throw new ArgumentNullException("type");
            lock (bls)
            {
                object bl;
                if (!bls.TryGetValue(type, out bl))
                {
                    bl = Activator.CreateInstance(type);
                    bls[type] = bl;
                }
                return bl;
            }
        }
    }
}
