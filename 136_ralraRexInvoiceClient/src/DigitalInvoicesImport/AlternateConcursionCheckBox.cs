/*
 * A check box that holds an optional set of matching flags. When the user checks it, a dialog
 * opens to choose flags, and cancelling clears them; unchecking also clears them. Setting Flags
 * moves Checked through SetChecked, and the _checking guard stops that change from reopening the
 * dialog. BackgroundImage draws one coloured stripe per flag and caches the bitmap with its flags
 * in Tag, so it is redrawn only when the flags or the size change.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.Invoice.Client.DigitalInvoicesImport
{
  public class AlternateConcursionCheckBox : CheckBox
  {
    /// <summary>
    /// True while SetChecked itself changes Checked, so OnCheckedChanged can tell code changes from
    /// user clicks.
    /// </summary>
    private bool _checking;

    private AlternateConcursionFlags? _flags;
    private Image _image;

    public AlternateConcursionFlags? Flags
    {
      get { return _flags; }
      set
      {
        _flags = value;
        // A null value unchecks the box; any value, zero included, checks it.
        SetChecked(_flags.HasValue);
      }
    }
    public override Image BackgroundImage
    {
      get
      {
        Image newImage;
        // When GenerateNewImage returns true with a null image, the cached bitmap is dropped and
        // no background is drawn.
        if (GenerateNewImage(_image, Flags, ClientSize, out newImage))
        {
          _image = newImage;
        }
        return _image;
      }
    }

    private void SetChecked(bool value)
    {
      if (_checking)
      {
        return;
      }

      _checking = true;
      try
      {
        Checked = value;
        Refresh();
      }
      finally
      {
        _checking = false;
      }
    }

    protected override void OnCheckedChanged(EventArgs e)
    {
      // A change made by SetChecked is passed to the base event. A user change is handled below
      // through Flags instead.
      if (_checking)
      {
        base.OnCheckedChanged(e);
      }
      else
      {
        if (Checked)
        {
          // Теперь открываем диалог выбора флагов
          using (CustomGoodsConcurFlagsForm dialog = new CustomGoodsConcurFlagsForm(Flags ?? 0))
          {
            if (dialog.ShowDialog() == DialogResult.OK)
            {
              Flags = dialog.Flags;
            }
            else
            {
              // Cancelling clears the flags, and through SetChecked this unchecks the box again.
              Flags = null;
            }
          }
        }
        else 
        {
            Flags = null; 
        }
      }
    }

    private void DrawImage(Graphics graphics, Size size, AlternateConcursionFlags flags)
    {
      Array allValues = AlternateConcursionFlagDescription.GetValues();
      // Every value gets an equal, whole-pixel stripe. For example, four values on a 102 px width
      // give 25 px stripes, and the last 2 px stay unpainted.
      int width = size.Width / allValues.Length;
      int left = 0;

      foreach (AlternateConcursionFlags value in allValues)
      {
        Rectangle rectangle = new Rectangle(left, 0, width, size.Height);
        Color color = BackColor;
        if (flags.HasFlag(value))
        {
          color = AlternateConcursionFlagDescription.GetColor(value);
        }
        graphics.FillRectangle(new SolidBrush(color), rectangle);
        left += width;
      }
    }

    private bool GenerateNewImage(Image baseImage, AlternateConcursionFlags? flags, Size size, out Image newImage)
    {
      // Null flags and zero flags both mean there is nothing to draw.
      bool emptyImage = (!flags.HasValue) ||
        (flags != null && flags.Value == 0);
      // The image is rebuilt when there is none yet and the flags are not empty. It is also
      // rebuilt when a cached image exists and the flags became empty, differ from its Tag, or the
      // size changed.
      bool regenerate = baseImage == null && !emptyImage ||
        baseImage != null && (emptyImage || (AlternateConcursionFlags?)baseImage.Tag != flags || baseImage.Size != size);
      newImage = null;
      if (!regenerate)
      {
        return false;
      }
      if(emptyImage)
      {
        return true;
      }

      newImage = new Bitmap(size.Width, size.Height);
      // The Tag keeps the flags the bitmap was drawn for, so the next call can compare against
      // them.
      newImage.Tag = flags;
      using (Graphics graphics = Graphics.FromImage(newImage))
      {
        DrawImage(graphics, size, flags.Value);
      }

      return true;
    }
  }
}
