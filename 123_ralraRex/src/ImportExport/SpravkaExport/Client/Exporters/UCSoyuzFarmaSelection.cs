/*
 * A one-row panel with a caption and a contractor picker bound to the handler's supplier id. Init
 * loads that id into the picker, and GetState writes the picker's id back onto the same handler
 * and returns it. Both cast the handler to the exporter type, so a handler of any other type
 * throws InvalidCastException.
 */
using System.Windows.Forms;
using ralraRex.Dictionary.Client.DictionaryControl;

namespace ralraRex.ImportExport.SpravkaExport.Client.Exporters
{
    /// <summary>
    /// Выбор поставщика, чей прайс-лист выгружает SoyuzPharmaExporter.
    /// </summary>
    public class UCSoyuzFarmaSelection : UserControl, IHandlerSelectionControl
    {
        private readonly Label lSupplier;
        private readonly ucContractorSelect contractorSelect;

        public UCSoyuzFarmaSelection()
        {
            lSupplier = new Label { AutoSize = true, Location = new System.Drawing.Point(3, 6), Text = "Поставщик:" };
            // The picker is anchored on the left and right, so it stretches with the control while
            // the caption keeps its place.
            contractorSelect = new ucContractorSelect
            {
                Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
                Location = new System.Drawing.Point(75, 3),
                Size = new System.Drawing.Size(270, 21)
            };
            Controls.Add(lSupplier);
            Controls.Add(contractorSelect);
            Size = new System.Drawing.Size(350, 28);
        }

        public void Init(IExtRefExporter handler)
        {
            contractorSelect.IdContractor = ((SoyuzPharmaExporter)handler).ID_SUPPLIER;
        }

        public IExtRefExporter GetState(IExtRefExporter handler)
        {
            ((SoyuzPharmaExporter)handler).ID_SUPPLIER = contractorSelect.IdContractor;
            return handler;
        }
    }
}
