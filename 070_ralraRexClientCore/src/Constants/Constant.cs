/*
 * Holds one system option's metadata and parses its XML settings. FromXmlData fills the value
 * type, the enum kind and the combo-box choices. Setting CATEGORY looks up a sort order, so
 * SORT_ORDER stays -1 until a category with a known entry is assigned. IsVisible creates the type
 * named in VISIBLE_BY, which must implement IConnstantVisibility. GardeliaConstant and
 * MaxlevelConstant are two such types tied to the Gardelia license, and Value pairs a name with a
 * tag.
 */
using System;
using System.Xml;
using ralraRex.BusinessObjects;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Client.Core.Constants
{
  public class Constant
  {
    private SYS_OPTION sys_option = null;
    private Int64 id_option;
    /// <summary>
    /// Категория настроек: Аксиома, Контроллер ЭККА и т.д.
    /// </summary>
    private String category;
    private String name;
    private String code;
    private String value;
    private String display_value; //Значение которое запишется в DISPLAY_VALUE
    private String description;
    private String xml_data;
    private Boolean is_readonly;
    private String[] values; //Используется для ComboBox
    private Boolean for_replication;
    private String valueType = "";
    private ESysOptionType sysOptionType = ESysOptionType.Default;
    private String visible_by;
    private Int16 sortOrder = -1;
    #region CONSTANTS
    public Int64 ID_OPTION
    {
      get { return id_option; }
      set { id_option = value; }
    }
    public String NAME
    {
      get { return name; }
      set { name = value; }
    }
    public String CODE
    {
      get { return code; }
      set { code = value; }
    }
    public String Value
    {
      get { return value; }
      set { this.value = value; }
    }
    public String DESCRIPTION
    {
      get { return description; }
      set { description = value; }
    }
    public String XML_DATA
    {
      get { return xml_data; }
      set { xml_data = value; }
    }

    /// <summary>
    /// Только для чтения, если есть данное свойство,
    /// то не производить присваивание и использовать defaultValue
    /// для переменной
    /// </summary>
    public Boolean IS_READONLY
    {
      get { return is_readonly; }
      set { is_readonly = value; }
    }
    public String CATEGORY
    {
      get { return category; }
      set {
          category = value;
          // Only Item2 of the lookup is used. A null result keeps the earlier sort order, so an
          // unknown category leaves -1, or the order from a previous category.
          Tuple<String, Int16> category_info_by_fieldname = SysConstCategoriesHelper.Instance.GetCategoryInfoByFieldName(value);
          if (category_info_by_fieldname != null)
          {
              sortOrder = category_info_by_fieldname.Item2;
          }
      }
    }
    public Int16 SORT_ORDER
    {
        get { return sortOrder; }
    }
    public String DISPLAY_VALUE {
      get { return display_value; }
      set { display_value = value; }
    }
    public String[] VALUES
    {
      get { return values; }
      set { values = value; }
    }
    public String VALUE_TYPE
    {
      get { return valueType; }
      set { valueType = value; }
    }
    public Boolean FOR_REPLICATION
    {
      get { return for_replication; }
      set { for_replication = value; }
    }
    public String VISIBLE_BY
    {
      get { return visible_by; }
      set { visible_by = value; }
    }
    #endregion CONSTANTS
    /// <summary>
    /// Reads the ValueType and ComboValues children of the root "xml" element. The parameter
    /// shadows the xml_data field, so XML_DATA is not updated here.
    /// </summary>
    public void FromXmlData(String xml_data)
    {
      XmlDocument doc = new XmlDocument();
      // Null or empty input leaves every field unchanged and skips LoadXml, which would throw on
      // an empty string.
      if (String.IsNullOrEmpty(xml_data))
      {
        return;
      }
      doc.LoadXml(xml_data);
      XmlNode xml = doc.SelectSingleNode("/xml");
      VALUE_TYPE = Utils.GetString(xml, "ValueType");
      // The kind comes from a case-insensitive name match, so an unknown ValueType gives
      // ESysOptionType.Default.
      sysOptionType = ReturnESysOptionType(VALUE_TYPE);
      String combo_values = Utils.GetString(xml, "ComboValues");
      if ((combo_values != null) && (combo_values != String.Empty))
      {
        // RemoveEmptyEntries drops blank items, so "A,,B" gives ["A","B"]. When ComboValues is
        // empty, any earlier array is kept.
        values = combo_values.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
      }
    }
    public static ESysOptionType Default
    {
        get { return ESysOptionType.Default; }
    }
    /// <summary>
    /// Тип значения
    /// </summary>
    public ESysOptionType SysOptionType
    {
      get { return sysOptionType; }
    }
    public SYS_OPTION SysOption {
      get { return sys_option; }
      set { sys_option = value; }
    }
    public bool IsVisible
    {
        get {
            if (string.IsNullOrEmpty(visible_by))
                return true;
            try
            {
                // Type.GetType returns null for a name it cannot resolve. A non-assembly-qualified
                // name only resolves within the calling assembly or mscorlib.
                var type = Type.GetType(visible_by);
                // A new instance is created on every read of IsVisible. A null type, a missing
                // parameterless constructor or a type that does not implement the interface
                // throws, and the catch turns that into false.
                var obj = Activator.CreateInstance(type);
                return ((IConnstantVisibility)obj).IsVisible;
            }
            catch
            {
                return false;
            }
        }
    }
    /// <summary>
    /// Compares upper-cased enum names with the argument, so "default" matches
    /// ESysOptionType.Default. _value_type must not be null, because ToUpper is called on it. No
    /// match returns Default.
    /// </summary>
    public ESysOptionType ReturnESysOptionType(String _value_type)
    {
      ESysOptionType result = ESysOptionType.Default;
      #region NULLABLE
      Array options_tmp = Enum.GetValues(typeof(ESysOptionType));
      foreach (ESysOptionType val in options_tmp)
      {
        if (val.ToString().ToUpper() == _value_type.ToUpper())
        {//Избавились от nullable значений
          return result = val;
        }
      }
      return result;
      #endregion NULLABLE
    }
  }

  public class GardeliaConstant : IConnstantVisibility
  {
      #region IConnstantVisibility Members
      public bool IsVisible
      {
          // Visible only when LicenseChecker reports the Gardelia module as licensed.
          get { return LicenseChecker.TryModuleLicensed(LicensedModules.Gardelia); }
      }
      #endregion
  }

  public class MaxlevelConstant : IConnstantVisibility
  {
      #region IConnstantVisibility Members
      public bool IsVisible
      {
          // This is the exact opposite of GardeliaConstant, so of two entries bound to these checks
          // exactly one is visible.
          get { return !LicenseChecker.TryModuleLicensed(LicensedModules.Gardelia); }
      }
      #endregion
  }

  /// <summary>
  /// Immutable name/tag pair: both values are set only in the constructor and exposed read-only.
  /// </summary>
  public class Value
  {
    private String name;
    private String tag;
    public Value(String _name, String _tag)
    {
      name = _name;
      tag = _tag;
    }
    public String Name
    {
      get { return name; }
    }
    public String Tag
    {
      get { return tag; }
    }
  }
}
