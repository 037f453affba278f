using System;
using System.IO;
using System.Linq;
using ralraRex.UpdateServer.Tasks.ImportActReturnFromBuyer;
using Xunit;

namespace ralraRex.UpdateServer.Tests
{
	/// <summary>
	/// Task part 217: a loaded file goes to the folder's archive.
	/// </summary>
	public class ArchiveTasksTests
	{
		[Fact]
		public void ActReturnFileNamedLikeAnArchivedOneIsArchivedBesideIt()
		{
			var data = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
			var archive = Directory.CreateDirectory(Path.Combine(data, @"Archive\")).FullName;
			File.WriteAllText(Path.Combine(archive, "ACT_RETURN_TO_BUYER_1.XML"), "<XML>вчера</XML>");
			File.WriteAllText(Path.Combine(data, "ACT_RETURN_TO_BUYER_1.XML"), "<XML>сегодня</XML>");

			var settings = new LoadActReturnFromBuyerTaskSettings { FileFolderPath = data };
			using (var task = settings.CreateTask())
				task.Execute();

			// The file holds no acts, so it loads without a database and is archived; the earlier one stays.
			Assert.False(File.Exists(Path.Combine(data, "ACT_RETURN_TO_BUYER_1.XML")));
			Assert.Equal(new[] { "<XML>вчера</XML>", "<XML>сегодня</XML>" },
				Array.ConvertAll(Directory.GetFiles(archive), File.ReadAllText).OrderBy(s => s.Length));
		}
	}
}
