/*
 * A WinForms control that gathers cheque filter settings and gives them to the host as one XML
 * string. The settings are a date period, a filter type, a text value, a comparison operator and a
 * show-deleted flag. The host calls Initialize to hand over its plugin form, and after that each
 * change in the period, filter type, operator or checkbox, or Enter in the value box, asks that
 * form to refresh. GetValues copies the current control state into a nested ChequeFilter and
 * serializes it. Nested enums and description classes fill both combo boxes and turn the selected
 * items back into enum values.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Controls;

namespace ralraRex.Cheque.Client
{
  /// <summary>
  /// Компонент фильтра по датам и тд
  /// </summary>
  public class ChequeFilterComponent : UserControl, IPluginComponent, IDataSourceFilterValues
  {
    private MetaComponent _metaComponent;
    private IPluginForm _pluginForm;

    private IContainer components;
    private UCSmartPeriod period;
    private TextBox tbFilterValue;
    private ComboBox cbFilterType;
    private ComboBox cbOperation;
    private Panel panel1;
    private CheckBox checkBoxShowDeleted;

    /// <summary>
    /// Конструктор
    /// </summary>
    public ChequeFilterComponent()
    {
      InitializeComponent();

      // The handler is detached while the list is cleared and refilled, then attached again before
      // SelectedIndex is set to 0. That assignment therefore runs the handler once, which hides
      // the value box for None; RefreshPlugin does nothing yet because no form has been given.
      cbFilterType.SelectedIndexChanged -= cbFilterType_SelectedIndexChanged;
      cbFilterType.Items.Clear();
      // Items follow the enum's declaration order, so index 0 is None, the empty entry.
      foreach (ChequeFilterType orderType in Enum.GetValues(typeof(ChequeFilterType)))
      {
        var filterTypeDesc = new FilterTypeDesc(orderType);
        cbFilterType.Items.Add(filterTypeDesc);
      }
      cbFilterType.SelectedIndexChanged += cbFilterType_SelectedIndexChanged;
      cbFilterType.SelectedIndex = 0;

      cbOperation.SelectedIndexChanged -= cbOperation_SelectedIndexChanged;
      cbOperation.Items.Clear();
      foreach (OperationNumType orderType in Enum.GetValues(typeof(OperationNumType)))
      {
        var numTypeDesc = new NumTypeDesc(orderType);
        cbOperation.Items.Add(numTypeDesc);
      }
      cbOperation.SelectedIndexChanged += cbOperation_SelectedIndexChanged;
      cbOperation.SelectedIndex = 0;

      period.SetPeriodNow();

      // The operator box starts hidden because the initial filter type, None, takes no comparison.
      cbOperation.Visible = false;
    }

    #region IPluginComponent Members

    /// <summary>
    /// Обновление данных
    /// </summary>
    public void RefreshData()
    {
    }

    /// <summary>
    /// Инициализация компонента
    /// </summary>
    /// <param name="pluginForm"></param>
    /// <param name="metaComponent"></param>
    public void Initialize(IPluginForm pluginForm, MetaComponent metaComponent)
    {
      // Until this runs, _pluginForm is null and every change handler returns without refreshing.
      _pluginForm = pluginForm;
      _metaComponent = metaComponent;
      period.CheckMinDate(pluginForm.MetaPlugin.Mnemocode);
    }

    /// <summary>
    /// Отсутствует
    /// </summary>
    /// <param name="metaComponent"></param>
    public void EditParameters(MetaComponent metaComponent)
    {
    }

    /// <summary>
    /// Контрол по представлению задние параметров
    /// </summary>
    public System.Windows.Forms.Control Control
    {
      get { return this; }
    }

    /// <summary>
    /// Параметр(переменная) отчета
    /// </summary>
    public MetaComponent MetaComponent
    {
      get { return _metaComponent; }
    }

    #endregion

    #region IDataSourceFilterValues Members

    /// <summary>
    /// Интерфейс по окончательной генерации фильтров
    /// </summary>
    /// <param name="metaFilter"></param>
    /// <returns></returns>
    public ArrayList GetValues(MetaFilter metaFilter)
    {
      // The metaFilter argument is not used. The list always holds exactly one string, the
      // InnerXml of the serialized ChequeFilter.
      var result = new ArrayList();
      ChequeFilter chequeFilter = GetFilter();
      var strXml = ObjectXmlSerializer.ToXml(chequeFilter).InnerXml;
      result.Add(strXml);
      return result;
    }

    #endregion

    #region Filter

    private ChequeFilter GetFilter()
    {
      // The filter is rebuilt from the controls on each call and holds no state between calls.
      var result = new ChequeFilter
                                {
                                  DateFrom = period.DateFrom,
                                  DateTo = period.DateTo,
                                  Type = SelectedFilterType,
                                  Value = tbFilterValue.Text,
                                  OperationType = SelectedOperationType,
                                  ShowDeleted = checkBoxShowDeleted.Checked
                                };
      return result;
    }

    private void cbFilterType_SelectedIndexChanged(object sender, EventArgs e)
    {
      // The value box is shown for every filter type except None.
      tbFilterValue.Visible = (SelectedFilterType != ChequeFilterType.None);
      var filterTypeDesc = cbFilterType.SelectedItem as FilterTypeDesc;
      if (filterTypeDesc != null)
      {
        // The operator box is shown only for the two sums and the shift ID. For other types it is
        // hidden, but its current selection is still copied into the filter.
        cbOperation.Visible = (filterTypeDesc.Type == ChequeFilterType.SUM_NAL
                               || filterTypeDesc.Type == ChequeFilterType.SUM_CREDIT
                               || filterTypeDesc.Type == ChequeFilterType.ID_CS);
      }
      RefreshPlugin();
    }

    private enum OperationNumType
    {
      Equals,
      EqualsOrMore,
      More,
      EqualsOrLess,
      Less
    }

    /// <summary>
    /// Pairs a comparison operator with the symbol shown in the combo box. The same symbol is
    /// written as FILTER_OPERATION. Equality and hash code depend only on the enum value, so two
    /// instances for the same operator compare equal.
    /// </summary>
    private class NumTypeDesc
    {
      private readonly OperationNumType _type;
      private readonly string _desc;

      public OperationNumType Type
      {
        get { return _type; }
      }

      public string Desc
      {
        get { return _desc; }
      }

      public NumTypeDesc(OperationNumType type)
      {
        _type = type;
        switch (type)
        {
          case OperationNumType.Equals:
            _desc = "=";
            break;
          case OperationNumType.EqualsOrMore:
            _desc = ">=";
            break;
          case OperationNumType.More:
            _desc = ">";
            break;
          case OperationNumType.EqualsOrLess:
            _desc = "<=";
            break;
          case OperationNumType.Less:
            _desc = "<";
            break;
          default:
            // Reached only for a value outside the enum's declared members.
            throw new ArgumentOutOfRangeException("type");
        }
      }

      public override string ToString()
      {
        return _desc;
      }

      public override bool Equals(object obj)
      {
        var otherItem = obj as NumTypeDesc;
        if (otherItem != null)
        {
          return (otherItem._type == _type);
        }
        return base.Equals(obj);
      }

      public override int GetHashCode()
      {
        return _type.GetHashCode();
      }
    }

    private enum ChequeFilterType
    {
      None,
      SUM_NAL,
      SUM_CREDIT,
      ID_CS,
      GOODS,
      USER,
      SHK,
      CODE,
      LGOTA_RECIPE_SERIA_NUMBER,
    }

    /// <summary>
    /// Pairs a filter type with its combo box caption. None gets an empty caption, so the first
    /// entry shows blank. Equality and hash code depend only on the enum value.
    /// </summary>
    private class FilterTypeDesc
    {
      private readonly ChequeFilterType _type;
      private readonly string _desc;

      public ChequeFilterType Type
      {
        get { return _type; }
      }

      public string Desc
      {
        get { return _desc; }
      }

      public FilterTypeDesc(ChequeFilterType type)
      {
        _type = type;
        switch (type)
        {
          case ChequeFilterType.None:
            _desc = String.Empty;
            break;
          case ChequeFilterType.SUM_NAL:
            _desc = "Сумма нал.";
            break;
          case ChequeFilterType.SUM_CREDIT:
            _desc = "Сумма кредита";
            break;
          case ChequeFilterType.ID_CS:
            _desc = "ИД смены";
            break;
          case ChequeFilterType.GOODS:
            _desc = "Содержит товар";
            break;
          case ChequeFilterType.USER:
            _desc = "Пользователь";
            break;
          case ChequeFilterType.SHK:
            _desc = "Поиск по ШК";
            break;
          case ChequeFilterType.CODE:
            _desc = "Код";
            break;
          case ChequeFilterType.LGOTA_RECIPE_SERIA_NUMBER:
            // The doubled backslash is a C# escape, so the caption shows a single backslash
            // between the two words.
            _desc = "Серия\\номер рецепта";
            break;
          default:
            throw new ArgumentOutOfRangeException("type");
        }
      }

      public override string ToString()
      {
        return _desc;
      }

      public override bool Equals(object obj)
      {
        var otherItem = obj as FilterTypeDesc;
        if (otherItem != null)
        {
          return (otherItem._type == _type);
        }
        return base.Equals(obj);
      }

      public override int GetHashCode()
      {
        return _type.GetHashCode();
      }
    }


    /// <summary>
    /// Falls back to None when nothing is selected or the item is not a FilterTypeDesc.
    /// </summary>
    private ChequeFilterType SelectedFilterType
    {
      get
      {
        var filterType = cbFilterType.SelectedItem as FilterTypeDesc;
        if (filterType == null)
          return ChequeFilterType.None;
        return filterType.Type;
      }
      }

    /// <summary>
    /// Falls back to Equals when nothing is selected.
    /// </summary>
    private OperationNumType SelectedOperationType
      {
        get
        {
          var numType = cbOperation.SelectedItem as NumTypeDesc;
          if (numType == null)
            return OperationNumType.Equals;
          return numType.Type;
        }
      }

    /// <summary>
    /// The stored form is cast to PluginFormView, so an IPluginForm of any other class raises
    /// InvalidCastException here.
    /// </summary>
    private void RefreshPlugin()
    {
      if (_pluginForm == null)
        return;
      ((PluginFormView)_pluginForm).RefreshForm(false);
    }
    #endregion

    private void period_ValueChanged(object sender, EventArgs e)
    {
      RefreshPlugin();
    }

    private void cbOperation_SelectedIndexChanged(object sender, EventArgs e)
    {
      RefreshPlugin();
    }

    private void tbFilterValue_KeyDown(object sender, KeyEventArgs e)
    {
      // Only Enter refreshes, so typing in the box does not reload data on each keystroke.
      // SuppressKeyPress stops the key from also reaching the text box.
      if (e.KeyData == Keys.Return)
      {
        e.SuppressKeyPress = true;
        RefreshPlugin();
      }
    }

    private void checkBoxShowDeleted_CheckedChanged(object sender, EventArgs e)
    {
      RefreshPlugin();
    }

    /// <summary>
    /// The object handed to ObjectXmlSerializer, with element names taken from the XmlProperty
    /// attributes. OperationType has no attribute; the operator reaches the XML only through
    /// OperationTypeCode, as its symbol.
    /// </summary>
    private class ChequeFilter
    {
      private DateTime _dateFrom;
      private DateTime _dateTo;
      private ChequeFilterType _type;
      private string _value;
      private OperationNumType _operation;
      private bool _ShowDeleted;
      public ChequeFilter()
      {
      }

      [XmlProperty("DATE_FROM")]
      public DateTime DateFrom
      {
        get { return _dateFrom; }
        set { _dateFrom = value; }
      }

      [XmlProperty("DATE_TO")]
      public DateTime DateTo
      {
        get { return _dateTo; }
        set { _dateTo = value; }
      }

      [XmlProperty("FILTER_TYPE")]
      public ChequeFilterType Type
      {
        get { return _type; }
        set { _type = value; }
      }

      [XmlProperty("FILTER_VALUE")]
      public string Value
      {
        // The getter normalizes the raw text for each type. None gives an empty string. The sums
        // go through GetDecimal and then SqlNumber. The shift ID must parse as a long, otherwise
        // it becomes "0": "12a" gives "0", and " 15" gives "15" because surrounding spaces are
        // allowed. All other types pass the text through unchanged.
        get
        {
          switch (_type)
          {
            case ChequeFilterType.None:
              return string.Empty;
            case ChequeFilterType.SUM_NAL:
            case ChequeFilterType.SUM_CREDIT:
              return ralraRex.MetaData.Core.Utils.SqlNumber(ralraRex.MetaData.Core.Utils.GetDecimal(_value));
            case ChequeFilterType.ID_CS:
              long cashSessionId;
              if (!long.TryParse(_value, out cashSessionId)) cashSessionId = 0;
              return cashSessionId.ToString();
            default:
              return _value;
          }
        }
        set { _value = value; }
      }

      /// <summary>
      /// Read-only. A new NumTypeDesc is built on each read, so the XML holds the symbol, for
      /// example "&gt;=" for EqualsOrMore.
      /// </summary>
      [XmlProperty("FILTER_OPERATION")]
      public string OperationTypeCode
      {
        get
        {
          var numTypeDesc = new NumTypeDesc(_operation);
          return numTypeDesc.Desc;
        }
      }

      public OperationNumType OperationType
      {
        get { return _operation; }
        set { _operation = value; }
      }

      /// <summary>
      /// Показать удаленные чеки
      /// </summary>
      [XmlProperty("SHOW_DELETED")]
      public bool ShowDeleted
      {
        get { return _ShowDeleted; }
        set { _ShowDeleted = value; }
      }
    }

    #region IDataSourceFilterValues Members


    /// <summary>
    /// Always true for this component.
    /// </summary>
    public bool UseMinDate
    {
      get { return true; }
    }

    #endregion

    /// <summary>
    /// Disposes the designer container before the base control.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Layout built by the designer. cbOperation docks to the left of panel1 and tbFilterValue
    /// fills the rest, so hiding the operator box lets the value box take the whole panel width.
    /// Entered values are limited to 400 characters.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.period = new ralraRex.MetaData.Controls.UCSmartPeriod();
      this.tbFilterValue = new System.Windows.Forms.TextBox();
      this.cbFilterType = new System.Windows.Forms.ComboBox();
      this.cbOperation = new System.Windows.Forms.ComboBox();
      this.panel1 = new System.Windows.Forms.Panel();
      this.checkBoxShowDeleted = new System.Windows.Forms.CheckBox();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // period
      // 
      this.period.Location = new System.Drawing.Point(2, 3);
      this.period.Name = "period";
      this.period.Size = new System.Drawing.Size(222, 21);
      this.period.TabIndex = 6;
      this.period.ValueChanged += new System.EventHandler(this.period_ValueChanged);
      // 
      // tbFilterValue
      // 
      this.tbFilterValue.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tbFilterValue.Location = new System.Drawing.Point(98, 0);
      this.tbFilterValue.MaxLength = 400;
      this.tbFilterValue.Name = "tbFilterValue";
      this.tbFilterValue.Size = new System.Drawing.Size(105, 20);
      this.tbFilterValue.TabIndex = 8;
      this.tbFilterValue.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbFilterValue_KeyDown);
      // 
      // cbFilterType
      // 
      this.cbFilterType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbFilterType.FormattingEnabled = true;
      this.cbFilterType.Location = new System.Drawing.Point(230, 3);
      this.cbFilterType.Name = "cbFilterType";
      this.cbFilterType.Size = new System.Drawing.Size(174, 21);
      this.cbFilterType.TabIndex = 7;
      this.cbFilterType.SelectedIndexChanged += new System.EventHandler(this.cbFilterType_SelectedIndexChanged);
      // 
      // cbOperation
      // 
      this.cbOperation.Dock = System.Windows.Forms.DockStyle.Left;
      this.cbOperation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbOperation.FormattingEnabled = true;
      this.cbOperation.Location = new System.Drawing.Point(0, 0);
      this.cbOperation.Name = "cbOperation";
      this.cbOperation.Size = new System.Drawing.Size(98, 21);
      this.cbOperation.TabIndex = 9;
      this.cbOperation.SelectedIndexChanged += new System.EventHandler(this.cbOperation_SelectedIndexChanged);
      // 
      // panel1
      // 
      this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.panel1.Controls.Add(this.tbFilterValue);
      this.panel1.Controls.Add(this.cbOperation);
      this.panel1.Location = new System.Drawing.Point(549, 3);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(203, 23);
      this.panel1.TabIndex = 10;
      // 
      // checkBoxShowDeleted
      // 
      this.checkBoxShowDeleted.AutoSize = true;
      this.checkBoxShowDeleted.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.checkBoxShowDeleted.Location = new System.Drawing.Point(410, 6);
      this.checkBoxShowDeleted.Name = "checkBoxShowDeleted";
      this.checkBoxShowDeleted.Size = new System.Drawing.Size(133, 17);
      this.checkBoxShowDeleted.TabIndex = 13;
      this.checkBoxShowDeleted.Text = "Показать удаленные";
      this.checkBoxShowDeleted.UseVisualStyleBackColor = true;
      this.checkBoxShowDeleted.CheckedChanged += new System.EventHandler(this.checkBoxShowDeleted_CheckedChanged);
      // 
      // ChequeFilterComponent
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.checkBoxShowDeleted);
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.period);
      this.Controls.Add(this.cbFilterType);
      this.Name = "ChequeFilterComponent";
      this.Size = new System.Drawing.Size(755, 29);
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion
  }
}
