/*
 * Specializes the integer and color pair list editor for expiry dates by supplying its two column
 * header texts, and lets the user delete grid rows but not add new ones.
 */
using System.Windows.Forms;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Client.Core.Constants
{
    public class UCSysOptionExpiryDates : UCSysOptionIntColorPairList
    {
        public UCSysOptionExpiryDates() : base()
        {
            this.dataGridViewRows.AllowUserToAddRows = false;
            this.dataGridViewRows.AllowUserToDeleteRows = true;
        }

        protected override string ValueLabel
        {
            get { return "До"; }
        }

        protected override string ColorLabel
        {
            get { return "Цвет"; }
        }
    }
}
