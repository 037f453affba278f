/*
 * Exposes a database connection string and a notify entry point that takes event arguments.
 */
using System;

namespace ralraRex.UpdateServer
{
    public interface ISkladAPIService
    {
        string ConnectionString { get; }

        void Notify(EventArgs e);
    }
}
