/*
 * Extension methods that return an enum member's [Description] text, falling back to the member
 * name, for one value or for every value of its type.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Collections.Generic;

namespace ReplicationLib
{
  static public class EnumDescriptionLib
  {

    static public string Description( this Enum enumerate )
    {
      Type enumType = enumerate.GetType();
      // The value must match a single named member; a combined flags value or an undefined number
      // has no field of that name.
      FieldInfo fi = enumType.GetField( enumerate.ToString() );
      DescriptionAttribute[] daArray = (DescriptionAttribute[])fi.GetCustomAttributes( typeof( DescriptionAttribute ), false );

      if ( daArray.Length > 0 )
        return daArray[0].Description;
      else
        return enumerate.ToString();
    }

    /// <summary>
    /// The value passed in serves only to pick the enum type; the list follows Enum.GetValues order
    /// and has one entry per returned value.
    /// </summary>
    static public List<string> Descriptions( this Enum enumerate )
    {
      var values = Enum.GetValues( enumerate.GetType() );
      var list = new List<string>( values.Length );
      foreach ( var item in values )
      {
        list.Add( ( (Enum)item ).Description() );
      }

      return list;
    }

  }
}
