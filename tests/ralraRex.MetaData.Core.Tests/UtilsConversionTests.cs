using System;
using System.Data;
using Xunit;

namespace ralraRex.MetaData.Core.Tests
{
    public class UtilsConversionTests
    {
        private static DataRow Row(object value, Type type)
        {
            var table = new DataTable();
            table.Columns.Add("V", type);
            DataRow row = table.NewRow();
            row["V"] = value;
            table.Rows.Add(row);
            return row;
        }

        [Fact]
        public void DatabaseNullReadsAsTheDefaultOfEachType()
        {
            Assert.Null(Row(DBNull.Value, typeof(string)).GetString("V"));
            Assert.Equal(0L, Row(DBNull.Value, typeof(long)).GetLong("V"));
            Assert.Equal(0, Row(DBNull.Value, typeof(int)).GetInt("V"));
            Assert.Equal(0m, Row(DBNull.Value, typeof(decimal)).GetDecimal("V"));
            Assert.False(Row(DBNull.Value, typeof(bool)).GetBool("V"));
            Assert.Equal(Guid.Empty, Row(DBNull.Value, typeof(Guid)).GetGuid("V"));
            Assert.Equal(DateTime.MinValue, Row(DBNull.Value, typeof(DateTime)).GetDate("V"));
        }

        [Fact]
        public void MissingRowOrColumnReadsAsDefault()
        {
            DataRow row = Row(5L, typeof(long));
            Assert.Equal(0L, Utils.GetLong(row, "NO_SUCH_COLUMN"));
            Assert.Null(Utils.GetString((DataRow)null, "V"));
            Assert.False(row.HasField("NO_SUCH_COLUMN"));
        }

        [Fact]
        public void ValuesConvertToTheRequestedType()
        {
            Assert.Equal(5L, Row(5, typeof(int)).GetLong("V"));
            Assert.Equal(12.75m, Utils.GetDecimal("12,75"));
            Assert.Equal(12.75m, Utils.GetDecimal("1 2.75"));
            Assert.Equal(3, Utils.GetInt(3.9m));
            Assert.True(Utils.GetBool("Да"));
            Assert.True(Utils.GetBool(1));
            Assert.False(Utils.GetBool("no"));
            Guid id = Guid.NewGuid();
            Assert.Equal(id, Utils.GetGuid(id.ToString()));
            Assert.Equal(Guid.Empty, Utils.GetGuid("not a guid"));
            Assert.Equal(new DateTime(2024, 3, 5), Utils.GetDate("2024-03-05"));
            Assert.Throws<ArgumentException>(() => Utils.GetBoolExact("maybe"));
        }

        [Fact]
        public void SqlHelpersFormatForQueryText()
        {
            Assert.Null(Utils.SqlDate(DateTime.MinValue));
            Assert.Null(Utils.SqlDateEx(new DateTime(1700, 1, 1)));
            Assert.Equal("O''Brien", Utils.SqlString("O'Brien"));
            Assert.Equal("12.50", Utils.SqlNumber(12.5m, 2));
            Assert.Equal(2.35m, Utils.RoundSqlDecimal2(2.345m));
            Assert.Equal("abc%", Utils.LikeFilter(ELikeTextOption.FromBegin, "abc"));
            Assert.Equal("%abc%", Utils.LikeFilter(ELikeTextOption.RightLeft, "abc"));
            Assert.Equal("abc", Utils.LikeFilter(ELikeTextOption.None, "abc"));
        }

        [Fact]
        public void EncryptedSettingDecryptsBackAndPlainTextPassesThrough()
        {
            string secret = Utils.Encrypt("пароль");
            Assert.StartsWith("=", secret);
            Assert.Equal("пароль", Utils.Decrypt(secret));
            Assert.Equal("plain", Utils.Decrypt("plain"));
        }
    }
}
