/*
 * Holds a list of registrators and joins their individual text blocks into one string.
 */
using System.Collections.Generic;
using System.Linq;

namespace ralraRex.RegistratorWrapper.TransferDataObjects.ResponseObjects
{
    public class RegistratorInfoDevices
    {
        public List<RegistratorInfo> Devices { get; set; }

        public override string ToString()
        {
            // Folds each device's ToString onto an empty seed, so an empty list yields an empty
            // string and a null Devices makes Aggregate throw ArgumentNullException.
            return Devices.Aggregate(string.Empty, (current, device) => current + device);
        }
    }
}
