/*
 * Abstract serializable base for parameter sets; each subclass reports its own parameter count.
 */
using System;

namespace ralraRex.Common.Params
{
    [Serializable]
    public abstract class ParamSetBase
    {
        protected ParamSetBase()
        {
            
        }

        public abstract int Count
        {
            get;
        }
    }
}
