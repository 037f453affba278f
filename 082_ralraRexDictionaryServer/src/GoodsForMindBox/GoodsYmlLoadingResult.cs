/*
 * Holds the outcome of a catalogue export: either the written file's path or the exception that
 * stopped it; IsSuccessful is true exactly when no exception is held.
 */
using System;

namespace ralraRex.Dictionary.Server.GoodsForMindBox
{
    public class GoodsYmlLoadingResult
    {
        public GoodsYmlLoadingResult(string localPath)
        {
            // An empty path is rejected too, with ArgumentNullException, so a result built from a
            // path always has a non-empty LocalPath.
            if (string.IsNullOrEmpty(localPath))
            {
                throw new ArgumentNullException("localPath");
            }

            LocalPath = localPath;
        }

        public GoodsYmlLoadingResult(Exception ex)
        {
            // Passing a null exception gives a result that reports success while LocalPath stays
            // null.
            LastException = ex;
        }

        public string LocalPath { get; private set; }

        public Exception LastException { get; private set; }

        public bool IsSuccessful
        {
            get { return LastException == null; }
        }
    }
}
