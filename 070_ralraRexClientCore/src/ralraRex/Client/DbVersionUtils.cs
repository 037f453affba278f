/*
 * Reads the database version history into a VersionFile. GetDbVersion sends a T-SQL batch through
 * CustomDataService and hands the result set to a private VersionFileLoader. The loader's Read
 * callback turns the rows into dated version numbers. The method returns whatever the loader
 * built, which stays null if Read is never called.
 */
using System;
using System.Data.SqlClient;
using ralraRex.Hosts;
using ralraRex.MetaData.Server;

namespace ralraRex.Client
{
    public class DbVersionUtils
    {
        public static VersionFile GetDbVersion()
        {
            // NOTE: при access denide для sys_option - дать грант разработчику
            // грант для проверки доступа create table t(x bigint); drop table [t]
            const string sql =
@"
declare @script varchar(max)
set @script = '
select
    a.version,
    a.date
from
(
    select
        a = 0,
        [version] = (select top 1 [value] from [sys_option] where [code]=''DB_VERSION''),
        [date] = (select top 1 [value] from [sys_option] where [code]=''DB_VERSION_DATE'')
/*patches*/        
) a
order by a.a asc'

if (object_id('patches') is not null) begin
    set @script = replace(@script, '/*patches*/',
'    
    union all
    select
        a = 1,
        [version],
        [date]
    from [patches]'
)
end

print @script
exec(@script)
";

            var fileLoader = new VersionFileLoader();

            CustomDataService.ExecText(sql).AsCustomDataServiceReader(fileLoader);

            // ReSharper disable once AssignNullToNotNullAttribute
            return fileLoader.VersionFile;
        }

        private class VersionFileLoader : ICustomDataServiceReader
        {
            private VersionFile _versionFile;

            public VersionFile VersionFile
            {
                get { return _versionFile; }
            }

            public void Read(object sender, SqlDataReaderEventArgs e)
            {
                var reader = e.Reader;
                
                var all = new System.Collections.Generic.List<DatedVersionNumber2>();
                
                while (reader.Read())
                {
                    // Rows with a null version are skipped, for example when sys_option has no
                    // DB_VERSION entry.
                    if (!reader.IsDBNull(0))
                    {
                        var versionString = reader.GetString(0);

                        DateTime d;
                        // A null date, or one not in the sortable "s" pattern (date, T, then time
                        // to the second), falls back to DateTime.MinValue instead of failing the
                        // read.
                        if (
                            reader.IsDBNull(1)
                                ||
                                    (!DateTime.TryParseExact(reader.GetString(1), "s", null,
                                        System.Globalization.DateTimeStyles.None, out d))
                            )
                        {
                            d = DateTime.MinValue;
                        }

                        all.Add(new DatedVersionNumber2(new VersionNumber2(versionString), d));
                    }
                }

                // Replaces any earlier result. With no usable rows, an empty array is passed on.
                _versionFile = VersionFile.CreateFrom(all.ToArray());
            }
        }
    }
}
