using System.Windows.Forms;

namespace ralraRex.Invoice.Client.DigitalInvoicesImport
{
  /// <summary>
  /// Выбор способов альтернативного сопоставления товаров: флажок на каждый способ, в порядке и
  /// цвете полос AlternateConcursionCheckBox. ОК отдаёт отмеченные способы в Flags.
  /// </summary>
  public class CustomGoodsConcurFlagsForm : Form
  {
    private readonly CheckedListBox list;

    public CustomGoodsConcurFlagsForm(AlternateConcursionFlags flags)
    {
      Text = "Альтернативное сопоставление товаров";
      Width = 340;
      Height = 220;
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      StartPosition = FormStartPosition.CenterParent;

      list = new CheckedListBox();
      list.Dock = DockStyle.Fill;
      list.CheckOnClick = true;
      list.DisplayMember = "Description";
      foreach (AlternateConcursionFlags value in AlternateConcursionFlagDescription.GetValues())
      {
        list.Items.Add(new AlternateConcursionFlagDescription(value), flags.HasFlag(value));
      }

      var buttons = new FlowLayoutPanel();
      buttons.Dock = DockStyle.Bottom;
      buttons.FlowDirection = FlowDirection.RightToLeft;
      buttons.Height = 34;
      var bCancel = new Button();
      bCancel.Text = "Отмена";
      bCancel.DialogResult = DialogResult.Cancel;
      var bOk = new Button();
      bOk.Text = "ОК";
      bOk.DialogResult = DialogResult.OK;
      buttons.Controls.Add(bCancel);
      buttons.Controls.Add(bOk);
      AcceptButton = bOk;
      CancelButton = bCancel;

      Controls.Add(list);
      Controls.Add(buttons);
    }

    /// <summary>
    /// Отмеченные способы (0, если не отмечен ни один).
    /// </summary>
    public AlternateConcursionFlags Flags
    {
      get
      {
        AlternateConcursionFlags flags = 0;
        foreach (AlternateConcursionFlagDescription item in list.CheckedItems)
          flags |= item.Flag;
        return flags;
      }
    }
  }
}
