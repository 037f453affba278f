/*
 * Carries the drugstore items chosen in the tree form; the list starts empty and the code raising
 * the event fills it.
 */
using System;
using System.Collections.Generic;

namespace ralraRex.UpdateManagmentPlan
{
    internal class DrugstoresSelectedEventArgs : EventArgs
    {
        public List<DrugstoreTreeItem> SelectedDrugstores { get; private set; }

        public DrugstoresSelectedEventArgs()
        {
            SelectedDrugstores = new List<DrugstoreTreeItem>();
        }
    }
}
