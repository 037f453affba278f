/*
 * Appends one semicolon-separated line per exchange unit to a daily CSV file, through a single
 * shared instance. The line is built outside the lock. The lock then serializes folder creation,
 * the existence check and the append, so the header is written once per new file within this
 * process. Columns follow Header, so a new field must go into both at the same position.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using ralraRex.Kiz.AppConfig;
using ralraRex.Kiz.Extensions.Bases;

namespace ralraRex.Kiz.Extensions.ExchangeInfo
{
    /// <summary>
    /// Статистика обмена в файлы CSV (по файлу в день) в папке <see cref="StatisticsRootPath"/>.
    /// </summary>
    public class FileCsvExchangeInfoWriter : IExchangeInfoWriter
    {
        public const string Header = "RequestId;DocumentId;DateStart;DateFinish;ElapsedMilliseconds;DocType;OpType;Status;Error;ShipperId;ReceiverId;IPSender";

        static readonly FileCsvExchangeInfoWriter Single = new FileCsvExchangeInfoWriter();
        readonly object _sync = new object();

        FileCsvExchangeInfoWriter()
        {
        }

        public static FileCsvExchangeInfoWriter Instance
        {
            get { return Single; }
        }

        public void WriteInfo(IExchangeInfoUnit unit)
        {
            if (unit == null)
                return;

            // A blank StatisticsRootPath value turns writing off; null units are ignored as well.
            var folder = Kz<StatisticsRootPath>.As;
            if (string.IsNullOrWhiteSpace(folder))
                return;

            var line = string.Join(";", new[]
            {
                Text(unit.RequestId), Text(unit.DocumentId), Text(unit.DateStart), Text(unit.DateFinish),
                Text(unit.ElapsedMilliseconds), Text(unit.DocType), Text(unit.OpType), Text(unit.Status),
                Text(unit.Error), Text(unit.ShipperId), Text(unit.ReceiverId), Text(unit.IPSender)
            });

            lock (_sync)
            {
                Directory.CreateDirectory(folder);
                // The file name carries the DateStart date as yyyyMMdd. An unset DateStart
                // (DateTime.MinValue) uses the current local time instead.
                var file = Path.Combine(folder, string.Format("exchange_{0:yyyyMMdd}.csv", unit.DateStart == DateTime.MinValue ? DateTime.Now : unit.DateStart));
                var exists = File.Exists(file);
                // Opens in append mode with UTF-8 and no byte order mark.
                using (var writer = new StreamWriter(file, true, new UTF8Encoding(false)))
                {
                    if (!exists)
                        writer.WriteLine(Header);
                    writer.WriteLine(line);
                }
            }
        }

        static string Text(object value)
        {
            var text = GTINUtils.ToInvariantString(value) ?? string.Empty;
            // Example: a;b"c becomes "a;b""c". Text without ; " CR or LF is written as is, and
            // null becomes empty.
            if (text.IndexOfAny(new[] { ';', '"', '\r', '\n' }) < 0)
                return text;
            return "\"" + text.Replace("\"", "\"\"") + "\"";
        }
    }
}
