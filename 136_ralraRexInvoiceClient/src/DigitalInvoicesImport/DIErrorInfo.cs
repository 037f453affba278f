/*
 * Shows status messages in a given control's Text and colours its ForeColor by message type. The
 * nested palette class maps each type to a colour: Error is red, Exclamation blue, Information
 * green, and Text or Empty black. ShowErrorInfo replaces the text, AppendMessage adds lines below
 * it, and Clear empties it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.Invoice.Client.DigitalInvoicesImport
{
  public class DIErrorInfo
  {
    public enum EErrorInfoType
    {
      Empty = 0,
      Error = 1,
      Exclamation = 2,
      Information = 3,
      Text = 4,
    }

    /// <summary>
    /// The parameterless constructor loads the default colours. Empty and any unlisted type fall
    /// back to DefaultColor.
    /// </summary>
    class DIErrorInfoColors
    {
      public DIErrorInfoColors()
      {
        SetDefaultValues();
      }
      public DIErrorInfoColors(Color pErrorColor, Color pExclamationColor, Color pInformationColor, Color pTextColor, Color pDefaultColor)
      {
        ErrorColor = pErrorColor;
        ExclamationColor = pExclamationColor;
        InformationColor = pInformationColor;
        TextColor = pTextColor;
        DefaultColor = pDefaultColor;
      }
      public Color ErrorColor { get; set; }
      public Color ExclamationColor { get; set; }
      public Color InformationColor { get; set; }
      public Color TextColor { get; set; }
      public Color DefaultColor { get; set; }
      public virtual void SetDefaultValues()
      {
        ErrorColor = Color.Red;
        ExclamationColor = Color.Blue;
        InformationColor = Color.Green;
        TextColor = Color.Black;
        DefaultColor = Color.Black;
      }
      public Color GetColor(EErrorInfoType pType)
      {
        switch (pType)
        {
          case EErrorInfoType.Error:
            return ErrorColor;
          case EErrorInfoType.Exclamation:
            return ExclamationColor;
          case EErrorInfoType.Information:
            return InformationColor;
          case EErrorInfoType.Text:
            return TextColor;
          default:
            return DefaultColor;
        }
      }
    }

    private readonly Control mControl;
    private readonly DIErrorInfoColors mColors = new DIErrorInfoColors();

    public DIErrorInfo(Control pControlByDisplay)
    {
      if (pControlByDisplay == null)
        throw new Exception("Контрол не инициализирован!");
      mControl = pControlByDisplay;
      // Rebuilds BackColor from its ARGB value, so a named or system colour becomes a plain colour
      // with the same current value.
      mControl.BackColor = Color.FromArgb(mControl.BackColor.ToArgb());
    }

    public void ShowErrorInfo(string message, EErrorInfoType pType)
    {

      if (mControl != null)
      {
        mControl.Text = message;
        mControl.ForeColor = mColors.GetColor(pType);
      }
    }
    public void AppendMessage(string message, EErrorInfoType infoType)
    {
      if (message != null)
      {
        // Surrounding spaces and line breaks are trimmed so that appended lines do not leave blank
        // lines between them.
        message = message.Trim(' ', '\r', '\n');
      }

      if (mControl != null)
      {
        // Only the first message into blank text sets the colour; later lines keep it. For
        // example, an Error followed by an Information shows both in red.
        if (string.IsNullOrWhiteSpace(mControl.Text))
        {
          mControl.Text = message;
          mControl.ForeColor = mColors.GetColor(infoType);
        }
        else
        {
          mControl.Text = mControl.Text + Environment.NewLine + message;
        }
      }
    }
    public void Clear()
    {
      if (mControl != null)
      {
        mControl.Text = string.Empty;
        // Empty maps to DefaultColor, which is black by default.
        mControl.ForeColor = mColors.GetColor(EErrorInfoType.Empty);
      }
    }
  }
}
