using System;

namespace ralraRex.CommonEx.Controls
{
    /// <summary>
    /// Тип склада (таблица STORE_TYPE): ключ, мнемокод (MAIN, CLM и т.п.) и название.
    /// </summary>
    [Serializable]
    public class StoreType
    {
        public StoreType(Guid idStoreTypeGlobal, string mnemocode, string name)
        {
            IdStoreTypeGlobal = idStoreTypeGlobal;
            Mnemocode = mnemocode;
            Name = name;
        }

        public Guid IdStoreTypeGlobal { get; private set; }

        public string Mnemocode { get; private set; }

        public string Name { get; private set; }

        public override string ToString()
        {
            return Name ?? Mnemocode;
        }
    }
}
