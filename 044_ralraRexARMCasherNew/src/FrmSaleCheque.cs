/*
 * Holds the state of a sale-cheque window: grid and table editors, labels, panels and picture
 * boxes, two device wrappers, a set of flags, and events that ask outside handlers to act on
 * cheque items, lots, loyalty, lottery and deposit cheques. The sum, received and change text
 * boxes are not fields of their own. Properties reach into the TextBox of the matching
 * ARMInfoLabel, so the properties and the labels always share one box. The class derives from
 * BaseFocusedForm and implements IKeysInterceptorForm.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraWaitForm;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasherNew.Controls;
using ralraRex.ARMCasherNew.View;
using ralraRex.ARMCommon;
using ralraRex.ARMCommon.Controls;
using ralraRex.CommonEx.Controls;
using ralraRex.Interfaces;
using KellermanSoftware.CompareNetObjects;

namespace ralraRex.ARMCasherNew
{
	public partial class FrmSaleCheque : BaseFocusedForm, IKeysInterceptorForm
	{
		protected ARMTableEditorControl grdChequeItems;

		/// <summary>
		/// A compile-time constant, so every instance sees the same value of 50 and it cannot be
		/// changed at run time.
		/// </summary>
		private const int ScanDuration = 50;

		/// <summary>
		/// Protected, so derived forms can read and set it. Like the other bool fields without an
		/// initializer, it starts as false.
		/// </summary>
		protected bool _passEnter;

		/// <summary>
		/// Readonly, so it can only be assigned in a constructor or field initializer and then
		/// stays the same wrapper object for the form's life.
		/// </summary>
		private readonly ralraRex.ARMZ2RFIDReaderWrapper.Z2RFIDWrapper _z2ReaderWrapper;

		/// <summary>
		/// Readonly like the RFID wrapper above: once the constructor finishes, this field cannot
		/// point to a different scanner object.
		/// </summary>
		private readonly ralraRex.ARMSCR3310SmartCardScanner.SCR3310SmartCardScanner _scr3310SmartCardScanner;

		private ReplacementBl _replacementBl;

		private bool _robotIsLoaded;

		private bool _showReplacementGrid;

		/// <summary>
		/// CompareLogic from the CompareNetObjects library compares two object graphs member by
		/// member and reports their differences.
		/// </summary>
		private KellermanSoftware.CompareNetObjects.CompareLogic comparer;

		/// <summary>
		/// Static, so one value is shared by every FrmSaleCheque instance in the process rather
		/// than kept per window.
		/// </summary>
		private static bool _isBlocking;

		protected bool KeyboardScannerInput;

		private ralraRex.ARMCasherNew.Controls.ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem shortcutGoodsDefect;

		private IContainer components;

		protected ARMBarcodeTextBox txtSearch;

		protected ARMStatusBar armStatusBar1;

		protected ToolStripStatusLabel tslPaymentType;

		protected ToolStripStatusLabel tslPayment;

		protected System.Windows.Forms.HelpProvider helpProvider1;

		protected ARMLabel labelSearch;

		protected PictureBox pictureBox;

		protected ImageList imageList;

		protected ARMLabel lblOnlineState;

		protected System.Windows.Forms.Panel panel2;

		protected System.Windows.Forms.Panel panel1;

		protected System.Windows.Forms.Panel panelSearch;

		protected System.Windows.Forms.Panel panel4;

		private System.Windows.Forms.Panel panelMarketing;

		private System.Windows.Forms.ToolTip toolTip;

		private System.Windows.Forms.Panel panelItemDay;

		private System.Windows.Forms.Label labelGoodsDayCaption;

		private System.Windows.Forms.Panel panelRelatedGoods;

		private System.Windows.Forms.Label label1;

		private System.Windows.Forms.Panel panelRelatedGoodsStock;

		private ARMLabel labelCurrentUser;

		private System.Windows.Forms.LinkLabel labelCurrentUserBonus;

		private System.Windows.Forms.SplitContainer splitContainer;

		protected ARMLabel labelOFDStatus;

		private System.Windows.Forms.Panel panelError;

		private ARMLabel lblErrorText;

		protected ARMLabel lblSummary;

		protected ARMLabel lblGoodsNameCountValue;

		protected ARMLabel lblSumDiscountValue;

		protected ARMLabel lblSumDiscount;

		protected ARMLabel lblUnitCountValue;

		protected ARMLabel lblUnitCount;

		protected ARMLabel lblGoodsNameCount;

		protected System.Windows.Forms.Panel panelDiscountCardInfo;

		private FlowLayoutPanel flowLayoutPanel1;

		private ARMLabel armLabel1;

		private ARMInfoLabel prevChequeSumValue;

		private ARMInfoLabel prevChangeValue;

		private ARMInfoLabel prevReciveValue;

		protected System.Windows.Forms.Panel panelPrevChequeInfo;

		protected ArmListBox lstDiscount;

		protected System.Windows.Forms.Panel panelDiscount2MarketActions;

		private FlowLayoutPanel flpDiscount2MarketActions;

		private System.Windows.Forms.Panel panel3;

		private System.Windows.Forms.Panel panel6;

		private System.Windows.Forms.Panel panelMarketingSummary;

		protected PictureBox pbRobotConnected;

		protected ARMLabel lblRobotState;

		protected ARMLabel lblRobotUnloadState;

		protected PictureBox pbUnloadRobot;

		private System.Windows.Forms.Panel panelDisplayMessage;

		private ARMLabel lblDisplayMessage;

		private System.Windows.Forms.Button btnCloseMessage;

		private System.Windows.Forms.Panel panelChequeItems;

		private FlowLayoutPanel flowLayoutPanelGoodsDay;

		protected ARMInfoLabel SumInfoLabel;

		protected ARMInfoLabel ChangeInfoLabel;

		protected ARMInfoLabel ReciveInfoLabel;

		protected System.Windows.Forms.Label label2;

		protected System.Windows.Forms.Label label3;

		protected FlowLayoutPanel flowLayoutPanel;

		private TableLayoutPanel tableLayoutPanelCheque;

		protected UCInternetOrderIndication InternetOrderIndication;

		private ARMTableEditorControl tecMarketContract;

		protected System.Windows.Forms.Panel panel5;

		private System.Windows.Forms.Panel panelLogoInside;

		private PictureBox pictureBoxLogoProapteka;

		private PictureBox pictureBoxLogoMyHealth;

		private System.Windows.Forms.PictureBox pictureBoxLogoCoin;

		private SplitContainer scChequeItemsGrids;

		private ARMTableEditorControl grdReplacement;

		private ARMLabel armLabel2;

		private TableLayoutPanel tableLayoutChequeItem;

		private RichTextBox richTextBoxMessages;

		protected PictureBox pictureBoxSecondMonitor;

		protected ARMLabel lblSecondMonitor;

		/// <summary>
		/// Protected, so derived forms work on the same cheque object. It stays null until
		/// something assigns it.
		/// </summary>
		protected ralraRex.ARMCasher.BusinessObjects.CHEQUE currentCheque;

		private ARMTableEditorControl armTableRecommendations;

		private FlyoutPanelEx flyoutPanel;

		public UCPromotion UCPromotion;

		private SimpleButton simpleButtonCloseFlyoutPanel;

		private ProgressPanel progressPanelFlyout;

		protected AnimatedThrobber animatedThrobber;

		protected System.Windows.Forms.Panel panelLogo;

		private DevExpress.Utils.ToolTipController toolTipController;

		protected System.Windows.Forms.LinkLabel linkLabelIndicators;

		protected ARMLabel armLabelInternetOrdersStateStatistic;

		private SplitContainerControl splitContainerControlChequeItems;

		protected UCKizGrid ucKizGrid;

		/// <summary>
		/// Declared without an initializer, so the list is null until it is created. Code that adds
		/// to it before then would throw.
		/// </summary>
		private System.Collections.Generic.List<System.Windows.Forms.Control> focusAvailableControls;

		/// <summary>
		/// Both restart flags are explicitly set to false, which matches the bool default.
		/// </summary>
		private bool _restartApplicationOnMessageClick = false;

		private bool _safeRestarting = false;

		/// <summary>
		/// Field-like events stay null until a handler subscribes, so code that raises any of these
		/// needs a null check first.
		/// </summary>
		public event ChequeItemEventHandler SetGoodsCountRequest;

		public event ChequeItemEventHandler SetGoodsDescriptionRequest;

		public event ChequeItemEventHandler PrintGoodsDescriptionRequest;

		public event LotSearchingEventHandler LotSearching;

		public event ChequeItemReplacmentEventHandler ReplaceCurrentItem;

		public event EventHandler LotSearchingWithLastFilterQueryRequest;

		public event EventHandler ShowLoyaltyRequest;

		public event EventHandler ShowLoyaltyProgramMemberInfoUpdateRequest;

		public event ShowLotoRequestEventHandler ShowLotoRequest;

		public event EventHandler ShowDepositChequesRequest;

		public event EventHandler ShowEshopDepositChequesRequest;

		/// <summary>
		/// Returns the label's inner TextBox on each call instead of caching it. If SumInfoLabel is
		/// null, reading the property throws NullReferenceException.
		/// </summary>
		protected System.Windows.Forms.TextBox txtSum
		{
			get
			{
				return SumInfoLabel.TextBox;
			}
		}

		protected System.Windows.Forms.TextBox txtRecive
		{
			get
			{
				return ReciveInfoLabel.TextBox;
			}
		}

		protected System.Windows.Forms.TextBox txtChange
		{
			get
			{
				return ChangeInfoLabel.TextBox;
			}
		}

		/// <summary>
		/// Unlike txtSum, txtRecive and txtChange, this is an auto-property that is not tied to a
		/// label. It is null until something sets it.
		/// </summary>
		protected System.Windows.Forms.TextBox txtBonus { get; set; }

		protected ArmStyle Style { get; set; }

		/// <summary>
		/// Reads and writes the same TextBox that txtRecive returns. For example, setting
		/// ReciveSumText to "100" makes txtRecive.Text "100" and shows it in ReciveInfoLabel at
		/// once.
		/// </summary>
		public string ReciveSumText
		{
			get
			{
				return ReciveInfoLabel.TextBox.Text;
			}
			set
			{
				ReciveInfoLabel.TextBox.Text = value;
			}
		}

		/// <summary>
		/// Backed by ChangeInfoLabel's TextBox, which is the same box as txtChange. A value written
		/// here is what txtChange.Text returns next.
		/// </summary>
		public string ChangeSumText
		{
			get
			{
				return ChangeInfoLabel.TextBox.Text;
			}
			set
			{
				ChangeInfoLabel.TextBox.Text = value;
			}
		}
	}
}
