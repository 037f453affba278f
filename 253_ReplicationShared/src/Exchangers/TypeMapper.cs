/*
 * Maps a SqlDbType to the CLR type used for column values in the file exchange, through a single
 * stateless switch.
 */
using System;
using System.Data;

namespace ReplicationShared.Exchangers
{
    /// <summary>
    /// Соответствие типов SQL Server типам .NET (значения столбцов при обмене файлами).
    /// </summary>
    public static class TypeMapper
    {
        public static Type ToClrType(SqlDbType sqlType)
        {
            switch (sqlType)
            {
                case SqlDbType.BigInt: return typeof(long);
                case SqlDbType.Int: return typeof(int);
                case SqlDbType.SmallInt: return typeof(short);
                case SqlDbType.TinyInt: return typeof(byte);
                case SqlDbType.Bit: return typeof(bool);
                // Decimal, Money and SmallMoney all become decimal, so the result carries no
                // precision or scale.
                case SqlDbType.Decimal:
                case SqlDbType.Money:
                case SqlDbType.SmallMoney: return typeof(decimal);
                case SqlDbType.Float: return typeof(double);
                case SqlDbType.Real: return typeof(float);
                // All four date kinds become DateTime, while Time becomes TimeSpan and
                // DateTimeOffset keeps its offset.
                case SqlDbType.Date:
                case SqlDbType.DateTime:
                case SqlDbType.DateTime2:
                case SqlDbType.SmallDateTime: return typeof(DateTime);
                case SqlDbType.DateTimeOffset: return typeof(DateTimeOffset);
                case SqlDbType.Time: return typeof(TimeSpan);
                case SqlDbType.UniqueIdentifier: return typeof(Guid);
                case SqlDbType.Char:
                case SqlDbType.NChar:
                case SqlDbType.VarChar:
                case SqlDbType.NVarChar:
                case SqlDbType.Text:
                case SqlDbType.NText:
                case SqlDbType.Xml: return typeof(string);
                case SqlDbType.Binary:
                case SqlDbType.VarBinary:
                case SqlDbType.Image:
                // Timestamp maps to a byte array because rowversion is an 8-byte binary value.
                case SqlDbType.Timestamp: return typeof(byte[]);
                // Any other type, such as Variant, Udt or Structured, yields object rather than
                // throwing.
                default: return typeof(object);
            }
        }
    }
}
