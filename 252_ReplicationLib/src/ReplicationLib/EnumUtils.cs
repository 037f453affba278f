/*
 * Turns replication enums into the short codes used for SQL values and file name prefixes, and
 * lists every value of an enum type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.Replication;

namespace ReplicationLib
{
  static public class EnumUtils
  {

    static public String ToSqlValue(EReplicationSessionDirection aDirection)
    {
      switch (aDirection)
      {
        case EReplicationSessionDirection.Export:
          return "EXP";
        case EReplicationSessionDirection.Import:
          return "IMP";
        default:
          // Directions other than Export and Import map to null, so callers must handle a null
          // code.
          return null;
      }
    }

    static public String ModelToFilePrefix(EReplicationModel aModel)
    {
      switch (aModel)
      {
        // Both dictionary models share the "DCT" prefix, so the prefix alone cannot tell them
        // apart.
        case EReplicationModel.DCT:
        case EReplicationModel.DCT_FOR_ALL:
          return "DCT";

        case EReplicationModel.DOC:
          return "REPL";

        case EReplicationModel.REST:
          return "RESTS";
        default:
          return null;
      }
    }


    static public List<T> EnumToList<T>()
    {
      Type enumType = typeof( T );

      // Only enum types have System.Enum as their direct base type, so any other T is rejected
      // here.
      if ( enumType.BaseType != typeof( Enum ) )
        throw new ArgumentException( "T must be of type System.Enum" );

      Array enumValArray = Enum.GetValues( enumType );

      List<T> enumValList = new List<T>( enumValArray.Length );

      // Each element is unboxed as int, so this works only for enums whose underlying type is int.
      // Each number's decimal text is parsed back into T.
      foreach ( int val in enumValArray )
      {
        enumValList.Add( (T)Enum.Parse( enumType, val.ToString() ) );
      }

      // Синонимы повторяют значение в GetValues; каждое значение идет в список один раз.
      return enumValList.Distinct().ToList();
    }

  }
}
