/*
 * Runs database patches after an update: the constructor fixes the patch list, and AfterUpdate
 * calls each patch, in array order, whose version IsNewerVersion reports as newer than the version
 * updated from.
 */
using System;
using ralraRex.Hosts;

namespace ralraRex.UpdateServer
{
    internal class DbPatcher
    {
        readonly IDbPatcher[] _collection;

        public DbPatcher()
        {
            _collection = new IDbPatcher[] {
                new ServerPatcher514_13(),
            };
        }

        public void AfterUpdate(VersionNumber prevVersion)
        {
            foreach (var dbPatcher in _collection)
            {
                if (VersionNumber.IsNewerVersion(dbPatcher.Version, prevVersion))
                    dbPatcher.AfterUpdate();
            }
        }
    }
}
