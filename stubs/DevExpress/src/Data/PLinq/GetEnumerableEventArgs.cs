// Stand-in for DevExpress.Data.PLinq.GetEnumerableEventArgs: asks the handler for the rows an
// instant-feedback source shows.
using System;
using System.Collections;

namespace DevExpress.Data.PLinq
{
    public class GetEnumerableEventArgs : EventArgs
    {
        public IEnumerable Source { get; set; }
    }
}
