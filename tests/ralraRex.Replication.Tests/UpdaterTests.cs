/*
 * Packs a zip beside the updater's folder and runs RabbitUpdaterLogic.Update on it, checking that
 * the package lands in the target folder and is then removed. A second test walks up to the
 * solution root and checks that the receiver's build output holds the updater and all of its files
 * where the receiver starts it.
 */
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
			// The target is a bare folder name, resolved under the parent folder. A unique suffix
			// keeps runs from sharing it.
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
				// Assert.Throws demands exactly Exception, so a subclass thrown for this target
				// would fail the test.
				Assert.Throws<Exception>(() => RabbitUpdaterLogic.Update(".." + target));
			}
			finally
			{
				// File.Delete does not throw when Update has already removed the package.
				File.Delete(package);
				Directory.Delete(Path.Combine(parent, target), true);
			}
		}

		/// <summary>
		/// The receiver starts the updater as &lt;parent of its folder&gt;/ralraRex.Replication.Updater/
		/// ralraRex.Replication.Updater.exe: the build of 179 lays 181's output there, all of it.
		/// </summary>
		[Fact]
		public void TheUpdaterLiesWhereTheBuiltReceiverStartsIt()
		{
			// The trailing separator is trimmed so that Name and Parent.Name give the last two
			// folder names of the test's output path.
			var bin = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
			DirectoryInfo root = bin;
			// If no parent folder holds ralraRex.sln, root becomes null and the loop throws
			// NullReferenceException.
			while (!File.Exists(Path.Combine(root.FullName, "ralraRex.sln")))
				root = root.Parent;
			// The receiver's output path is built from the same last two folder names as the
			// test's own output.
			string receiverFolder = Path.Combine(root.FullName, "179_Receiver", "bin", bin.Parent.Name, bin.Name);
			var path = Directory.GetParent(receiverFolder).FullName;

			string updater = Path.Combine(path, "ralraRex.Replication.Updater", "ralraRex.Replication.Updater.exe");

			Assert.True(File.Exists(updater), updater);
			// Every file in the updater's build output must also lie beside the updater exe, not
			// only the exe itself.
			foreach (string file in Directory.GetFiles(Path.Combine(root.FullName, "181_ralraRexReplicationUpdater", "bin", bin.Parent.Name, bin.Name)))
				Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(updater), Path.GetFileName(file))), file);
		}
	}
}
