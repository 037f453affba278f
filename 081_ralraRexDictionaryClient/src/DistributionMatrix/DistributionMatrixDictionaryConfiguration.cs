/*
 * Gives the dictionary actions for the distribution matrix their edit dialog and business logic
 * object.
 */
using ralraRex.Common;
using ralraRex.Controls.Windows;
using ralraRex.Dictionary.Client.Tools.DictionaryActions;
using ralraRex.Dictionary.Server.DistributionMatrix;
using ralraRex.Interfaces;

namespace ralraRex.Dictionary.Client.DistributionMatrix
{
    /// <summary>
    /// Форма и бизнес-логика действий матрицы распределения.
    /// </summary>
    internal class DistributionMatrixDictionaryConfiguration : DictionaryActionConfiguration
    {
        private DISTRIBUTION_MATRIX_BL businessLogicInterface;

        public override DialogBase CreateNewEditForm()
        {
            // Returns a fresh dialog on every call.
            return new DistributionMatrixForm();
        }

        public override IDictionaryBL BusinessLogicInterface
        {
            // Fetched from BLProvider on first access and cached in the field. The cast throws if
            // the provider returns another type.
            get { return businessLogicInterface ?? (businessLogicInterface = (DISTRIBUTION_MATRIX_BL)BLProvider.Instance.GetBL(typeof(DISTRIBUTION_MATRIX_BL))); }
        }
    }
}
