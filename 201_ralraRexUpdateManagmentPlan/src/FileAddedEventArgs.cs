/*
 * Reports newly picked file paths together with the access point they were picked for. The path
 * list starts empty, and the code raising the event fills it.
 */
using System;
using System.Collections.Generic;
using ralraRex.CommonEx.AccessPoint;

namespace ralraRex.UpdateManagmentPlan
{
    public class FileAddedEventArgs : EventArgs
    {
        public List<string> FilePathList { get; private set; }
        public ACCESS_POINT AccessPoint { get; private set; }

        public FileAddedEventArgs(ACCESS_POINT currentPoint)
        {
            FilePathList = new List<string>();
            AccessPoint = currentPoint;
        }
    }
}
