// Stand-in for NDesk.Options' OptionSet: hands the parsing on to the served Mono.Options (its successor);
// Add returns this type so that the callers' chains and collection initializers keep it.
using System;

namespace NDesk.Options
{
    public class OptionSet : Mono.Options.OptionSet
    {
        public new OptionSet Add(string prototype, string description, Action<string> action)
        {
            base.Add(prototype, description, action);
            return this;
        }
    }
}
