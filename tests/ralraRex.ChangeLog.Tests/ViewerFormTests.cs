using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ralraRex.ChangeLog.Interfaces;
using ralraRex.ChangeLog.Models;
using ralraRex.ChangeLog.Viewer.UI;
using ralraRex.Serialization;
using Xunit;

namespace ralraRex.ChangeLog.Tests
{
	public class ViewerFormTests
	{
		public class INVOICE { }

		private class Reader : IChangeLogReader
		{
			public string AskedType;

			public IList<LogRecord> Read(string typeName, int count)
			{
				AskedType = typeName;
				return new List<LogRecord>
				{
					new LogRecord
					{
						TypeName = typeName,
						ChangeType = ChangeType.Delete,
						ChangedLocalUtc = new DateTime(2021, 1, 2, 3, 4, 5, DateTimeKind.Utc),
						User = new UserInfo { AppHumanName = "Петров" },
						Container = new ZipSerializer(new JsonSerializer()).SerializeJson("{\"MNEMOCODE\":\"N-1\"}")
					}
				};
			}
		}

		[Fact]
		public void TheHistoryOfTheSelectedTypeIsShownWithItsSavedData()
		{
			var reader = new Reader();
			using (var form = new ViewerForm(reader))
			{
				form.RegisterType(typeof(INVOICE), "Приходная накладная");
				form.SelectedType = typeof(INVOICE);
				form.IsTypeEnabled = false;
				form.LoadData();

				Assert.Equal(typeof(INVOICE).FullName, reader.AskedType);
				DataRow row = form.Data.Rows.Cast<DataRow>().Single();
				Assert.Equal("Удаление", row["Действие"]);
				Assert.Equal("Петров", row["Пользователь"]);
				Assert.Equal("{\"MNEMOCODE\":\"N-1\"}", row["Данные"]);
				Assert.Equal(new DateTime(2021, 1, 2, 3, 4, 5, DateTimeKind.Utc).ToLocalTime(), row["Изменено"]);
			}
		}
	}
}
