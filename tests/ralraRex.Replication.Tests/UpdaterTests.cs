using System;
using System.IO;
using System.Reflection;
using Ionic.Zip;
using ralraRex.Replication.Updater;
using Xunit;

namespace ralraRex.Replication.Tests
{
	public class UpdaterTests
	{
		[Fact]
		public void UpdatePackageIsUnpackedIntoTheTargetFolderAndRemoved()
		{
			// The package lies in the parent of the updater's folder, the target beside the updater.
			string parent = Directory.GetParent(Path.GetDirectoryName(typeof(RabbitUpdaterLogic).Assembly.Location)).FullName;
			string target = "upd-" + Guid.NewGuid().ToString("N");
			string package = Path.Combine(parent, "update.zip");
			Directory.CreateDirectory(Path.Combine(parent, target));
			try
			{
				using (var zip = new ZipFile())
				{
					zip.AddEntry("ralraRex.Replication.Receiver.exe.config", "<configuration />");
					zip.Save(package);
				}

				RabbitUpdaterLogic.Update(target);

				Assert.Equal("<configuration />", File.ReadAllText(Path.Combine(parent, target, "ralraRex.Replication.Receiver.exe.config")));
				Assert.False(File.Exists(package));
				Assert.Throws<Exception>(() => RabbitUpdaterLogic.Update(".." + target));
			}
			finally
			{
				File.Delete(package);
				Directory.Delete(Path.Combine(parent, target), true);
			}
		}
	}
}
