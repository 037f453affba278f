/*
 * Wraps a CONTRACTOR record together with the system groups it belongs to and the license's
 * customer owner, both read once in the constructor. Callers then use IsClient to learn whether
 * the contractor is in the CLIENT group.
 */
using System.Collections.Generic;

#region Using Dll s

using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Client.Contractor.Actions;
using ralraRex.MetaData;
#endregion

namespace ralraRex.Dictionary.Client
{
   public class InternalCONTRACTOR
    {
        CONTRACTOR contractor = null;

        string licenseOwner = "";

        public string LicenseOwner
        {
            get { return licenseOwner; }
             
        }
 
        public CONTRACTOR Contractor
        {
            get { return contractor; }
        }

        public InternalCONTRACTOR(CONTRACTOR contractor)
        {
            this.contractor = contractor;
            // Groups are looked up by the contractor's ID, so a null contractor throws here, after
            // the contractor field is already set.
            Groups = ContractorSecurity.ContractorInSystemGroups(contractor.ID_CONTRACTOR);
            licenseOwner = LicenseChecker.License.CustomerOwner;
        }

        private ContractorSystemGroup[] groups;//групы пользователя 

        public ContractorSystemGroup[] Groups
        {
            get { return groups; }
            set { groups = value; }
        }
        
        /// <summary>
        /// Scans groups in order and stops at the first CLIENT entry. An empty array gives false,
        /// and the array must not be null, including after a caller assigns Groups.
        /// </summary>
        public bool IsClient()
        {
            var inClientGroup = false;
            foreach (var cg in groups)
            {
                if (cg == ContractorSystemGroup.CLIENT)
                {
                    inClientGroup = true;
                    break;
                }
            }
            return inClientGroup;
        }
    }
}
