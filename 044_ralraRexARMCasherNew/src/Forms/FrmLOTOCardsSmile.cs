/*
 * Shows small notification forms in the bottom-right corner of a parent form, reporting how a
 * cheque's accelerator cards did in the LOTO card check. The public static Show collects the
 * cheque's distinct goods ids and asks the business layer for check results. The private overload
 * then groups the results by CoCount into one form for each LOTOCardSmile value that has card
 * names. A static list guarded by LockObject tracks open forms, so each new batch first closes the
 * previous one, and each form removes itself from the list when it closes. Each form closes itself
 * ten seconds after it is shown, using a sleep on a pool thread that is marshalled back to the UI
 * thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Threading;
using System.Windows.Forms;

using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMBusinessLogic;

namespace ralraRex.ARMCasherNew.Forms
{
  public class FrmLOTOCardsSmile : Form
  {
    // delegate for pseudo-async UI operations
    private delegate void SynchronizedDelegate( Control c, Action op );

    // colection of forms currently shown
    private static readonly List<FrmLOTOCardsSmile> _shown = new List<FrmLOTOCardsSmile>();
    
    // static lock object
    private static readonly Object LockObject = new Object();
    
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Read-only, multiline, non-wrapping box holding the heading line and then one card name per
    /// line; its size drives the form size.
    /// </summary>
    private System.Windows.Forms.TextBox tbSmile;
    private PictureBox pbSmile;
    /// <summary>
    /// Holds the three face images; the constructor indexes them 0, 1, 2 for Sad, Normal and Happy.
    /// </summary>
    private ImageList imSmiles;
    private Panel panel1;

    /// <summary>
    /// Returning true lets Show display the form without taking focus from the parent window.
    /// </summary>
    protected override bool ShowWithoutActivation
    {
      get
      {
        return true;
      }
    }

    /// <summary> Called when form really shown </summary>
    protected override void OnShown( EventArgs e )
    {
      base.OnShown( e );
    }

    /// <summary> Runs operation on the thread of the control via <see cref="SynchronizedDelegate"/> </summary>
    private static void Synchronized( Control c, Action op )
    {
      // Skips controls already being torn down, so a close request arriving after disposal does
      // nothing.
      if ( c.IsDisposed || c.Disposing )
        return;
      // Off the UI thread the call re-posts itself to the control's thread, where the disposal
      // check runs again before op executes; BeginInvoke does not wait for it.
      if ( c.InvokeRequired )
        c.BeginInvoke( new SynchronizedDelegate( Synchronized ), new Object[] { c, op } );
      else
        op();
    }

    /// <summary> Class constructor </summary>
    private FrmLOTOCardsSmile(
      LOTOCardSmile smile
    , String[] accelerators
    )
      : this()
    {
      // Slot 0 holds the heading chosen below and the card names follow from slot 1, so two names
      // give three lines.
      var lines = new String[ accelerators.Length + 1 ];

      switch ( smile )
      {
        case LOTOCardSmile.Sad:
          pbSmile.Image = imSmiles.Images[ 0 ];
          lines[ 0 ] = "Не закрыто ни одной карты Лото!";
          break;
        case LOTOCardSmile.Normal:
          pbSmile.Image = imSmiles.Images[ 1 ];
          lines[ 0 ] = "Вы не закрыли карту Лото";
          break;
        case LOTOCardSmile.Happy:
          pbSmile.Image = imSmiles.Images[ 2 ];
          lines[ 0 ] = "Ура! Вы закрыли карту Лото";
          break;
        default:
          // Only the three known smile values are supported; any other value throws before the
          // text is set.
          throw new ArgumentOutOfRangeException( "smile" );
      }
      accelerators.CopyTo( lines, 1 );

      tbSmile.Text = String.Join( Environment.NewLine, lines );
    }

    /// <summary> Inner <see cref="TextBox"/> is presized, so form should keep this metrics</summary>
    private Size CalculateFormSize()
    {
      // lines of text predicted textbox size
      var W = tbSmile.ClientSize.Width;
      var H = tbSmile.ClientSize.Height;

      // form should contain textbox, so form bounds should be more that textbox
      var h = 0;
      // W and H start at the text box's client size, so they only grow, to the widest line and to
      // the summed line heights. Example: a 200x96 client with lines measuring 250x13 and 150x13
      // gives W=250, h=26 and H=96, so the form grows 50 pixels wider and keeps its height.
      foreach ( var line in tbSmile.Lines )
      {
        var sz = TextRenderer.MeasureText( line, tbSmile.Font );
        if ( sz.Width > W )
          W = sz.Width;
        h += sz.Height;
        if ( h > H )
          H = h;
      }

      // so we could calculate the form size
      var form_tb_width_delta = W - tbSmile.ClientSize.Width;
      var form_tb_height_delta = H - tbSmile.ClientSize.Height;

      // The form grows by the amount the text box must grow, and the box's four-side anchor inside
      // the filling panel makes it follow.
      return new Size( Width + form_tb_width_delta, Height + form_tb_height_delta );
    }

    /// <summary> Call <see cref="Form.Close"/> thread safe after timeout expired </summary>
    private void CloseAfter( int msec )
    {
      // sleep in asynchronous manner
      Action sleep = delegate { Thread.Sleep( msec ); };
      // The sleep runs on a thread-pool thread through the delegate's BeginInvoke; the callback
      // ends that call and then marshals Close to the form's UI thread.
      sleep.BeginInvoke(
        delegate( IAsyncResult ar )
        {
          ( (Action)((AsyncResult)ar).AsyncDelegate ).EndInvoke( ar );
          Synchronized( this, Close );
        }
      , null
      );
    }

    /// <summary> Shows this form with timeout </summary>
    private void Show( IWin32Window parent, Int32 timeout )
    {
      base.Show( parent );
      // The close timer starts only after the form is shown.
      CloseAfter( timeout );
    }

    /// <summary> Show forms providing informatrion about closed cards </summary>
    public static void Show( Form parentForm, CHEQUE cheque )
    {
      // Without this licence flag nothing is checked or shown.
      if (!AppConfigurator.IsGardeliaLic)
        return;

      var cards = new List<CARD_LOTO_CHECK_RESULT>();
      // Only cheques with at least one accelerator item are checked; otherwise any earlier
      // notifications stay open.
      if ( cheque != null && cheque.CHEQUE_ITEMS.Any(i=>i.IS_ACCEL))
      {
        STOCK_DETAIL_BL stockDetailBL = new STOCK_DETAIL_BL();
        var goods = new List<long>();
        // Collects each positive goods id once, so an item repeated in the cheque is checked once.
        foreach( var item in cheque.CHEQUE_ITEMS )
	        if (item.ID_GOODS>0 && !goods.Contains(item.ID_GOODS))
		        goods.Add(item.ID_GOODS);
        Show(parentForm, stockDetailBL.CardLOTOChequeCheck(goods.ToArray()));
      }
    }

    private static void Show( Form parentForm, List<CARD_LOTO_CHECK_RESULT> items )
    {
      // The lock keeps concurrent calls and the FormClosed handlers from changing _shown at the
      // same time.
      lock ( LockObject )
      {
        // close existence forms
        foreach ( var shown in _shown.ToArray() )
          Synchronized( shown, shown.Close );
        _shown.Clear();

        // forms to show
        Size requiredSize;
        var forms = GetFormsToShow( items, out requiredSize );

        // bounds
        var bound = parentForm.RectangleToScreen( parentForm.ClientRectangle );
        foreach ( var fls in forms )
        {
          fls.Width = requiredSize.Width;
          // Forms stack upward from the parent's bottom-right corner, because requiredSize.Height
          // starts as the total height and drops by each form placed. Example: heights 120 and 100
          // put the first form's top at Bottom-220 and the second's at Bottom-100, both
          // right-aligned at the common width.
          fls.Location = new Point( bound.Right - fls.Width, bound.Bottom - requiredSize.Height );
          requiredSize.Height -= fls.Height;
          fls.FormClosed += delegate( object sender, FormClosedEventArgs e )
          {
            lock ( LockObject )
              _shown.Remove( (FrmLOTOCardsSmile)sender);
          };
          _shown.Add( fls );

          fls.Show( parentForm, 10 * 1000 /*10 seconds*/ );
        }
      }
    }

    /// <summary> Build collection of forms to show </summary>
    private static List<FrmLOTOCardsSmile> GetFormsToShow( List<CARD_LOTO_CHECK_RESULT> items, out Size size )
    {
      var forms = new List<FrmLOTOCardsSmile>();

      size = Size.Empty;

      // Enum.GetValues returns values in order of their underlying numbers, which sets the
      // stacking order from top to bottom.
      foreach ( LOTOCardSmile smile in Enum.GetValues( typeof( LOTOCardSmile ) ) )
      {
        var accelerators = GetAccelerators( items, smile );
        // A group with no card names gets no form, so an empty result list yields no forms and a
        // zero size.
        if ( accelerators.Length > 0 )
        {
          var fls = new FrmLOTOCardsSmile( smile, accelerators );
          fls.Size = fls.CalculateFormSize();
          forms.Add( fls );
          // Width keeps the widest form and height the sum of all forms, which Show uses for the
          // stacking.
          if ( size.Width == 0 || size.Width < fls.Width )
            size.Width = fls.Width;
          size.Height += fls.Height;
        }
      }

      return forms;
    }

    /// <summary> Build an array of choqued cards as names </summary>
    private static String[] GetAccelerators( List<CARD_LOTO_CHECK_RESULT> items, LOTOCardSmile target )
    {
      // CoCount splits the cards: 0 is Sad, exactly 1 is Normal and more than 1 is Happy, so a
      // negative count lands in no group.
      switch ( target )
      {
        case LOTOCardSmile.Sad:
          return items.FindAll( delegate( CARD_LOTO_CHECK_RESULT i ) { return 0 == i.CoCount; } )
                      .ConvertAll( delegate( CARD_LOTO_CHECK_RESULT i ) { return i.Name; } )
                      .ToArray()
          ;
        case LOTOCardSmile.Normal:
          return items.FindAll( delegate( CARD_LOTO_CHECK_RESULT i ) { return 1 == i.CoCount; } )
                      .ConvertAll( delegate( CARD_LOTO_CHECK_RESULT i ) { return i.Name; } )
                      .ToArray()
          ;
        case LOTOCardSmile.Happy:
          return items.FindAll( delegate( CARD_LOTO_CHECK_RESULT i ) { return 1 < i.CoCount; } )
                      .ConvertAll( delegate( CARD_LOTO_CHECK_RESULT i ) { return i.Name; } )
                      .ToArray()
          ;
      }

      // Reached only for a value outside the three cases.
      throw new ArgumentOutOfRangeException( "target" );
    }

    /// <summary> Clean up any resources being used. </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing && ( components != null ) )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    /// <summary> Default constructor. </summary>
    private FrmLOTOCardsSmile()
    {
      // The two-argument constructor chains here, so the controls exist before it sets the image
      // and text.
      InitializeComponent();
      return;
    }

    #region Windows Form Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmLOTOCardsSmile));
            this.tbSmile = new System.Windows.Forms.TextBox();
            this.pbSmile = new System.Windows.Forms.PictureBox();
            this.imSmiles = new System.Windows.Forms.ImageList(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.pbSmile)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbSmile
            // 
            this.tbSmile.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSmile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbSmile.Location = new System.Drawing.Point(68, 0);
            this.tbSmile.Multiline = true;
            this.tbSmile.Name = "tbSmile";
            this.tbSmile.ReadOnly = true;
            this.tbSmile.Size = new System.Drawing.Size(202, 98);
            this.tbSmile.TabIndex = 0;
            this.tbSmile.TabStop = false;
            this.tbSmile.WordWrap = false;
            // 
            // pbSmile
            // 
            this.pbSmile.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.pbSmile.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pbSmile.Location = new System.Drawing.Point(0, 17);
            this.pbSmile.Name = "pbSmile";
            this.pbSmile.Size = new System.Drawing.Size(64, 64);
            this.pbSmile.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbSmile.TabIndex = 1;
            this.pbSmile.TabStop = false;
            // 
            // imSmiles
            // 
            this.imSmiles.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imSmiles.ImageStream")));
            this.imSmiles.TransparentColor = System.Drawing.Color.Transparent;
            this.imSmiles.Images.SetKeyName(0, "Emotes-face-sad-icon.png");
            this.imSmiles.Images.SetKeyName(1, "Emotes-face-surprise-icon.png");
            this.imSmiles.Images.SetKeyName(2, "Emotes-face-smile-icon.png");
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.pbSmile);
            this.panel1.Controls.Add(this.tbSmile);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(269, 100);
            this.panel1.TabIndex = 2;
            // 
            // FrmLOTOCardsSmile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(269, 100);
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmLOTOCardsSmile";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FrmLOTOCardsSmile";
            ((System.ComponentModel.ISupportInitialize)(this.pbSmile)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

    }
    #endregion
  }
}
