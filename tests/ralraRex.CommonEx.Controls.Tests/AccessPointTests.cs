using System;
using System.IO;
using ralraRex.CommonEx.AccessPoint;
using Xunit;

namespace ralraRex.CommonEx.Controls.Tests
{
	/// <summary>
	/// Files go through an access point as its protocol says.
	/// </summary>
	public class AccessPointTests
	{
		[Fact]
		public void DirectoryPointSendsListsReceivesAndDeletes()
		{
			string root = Path.Combine(Path.GetTempPath(), "ap-" + Guid.NewGuid().ToString("N"));
			string local = Path.Combine(Path.GetTempPath(), "ap-local-" + Guid.NewGuid().ToString("N") + ".txt");
			File.WriteAllText(local, "накладная");
			try
			{
				AccessPointManager manager = new AccessPointManager(new ACCESS_POINT { MNEMOCODE = "EXPORT", ACTIVE_PROTOCOL = "FILE", FILE_DIRECTORY = root });
				manager.Send(local, "INV1.dbf");
				manager.Send(local, "OUT", "INV2.dbf");

				Assert.NotNull(manager.AsFile);
				Assert.True(manager.Exists("INV1.dbf"));
				Assert.Equal(new[] { Path.Combine(root, "INV1.dbf") }, manager.GetFiles("inv*.DBF"));
				Assert.True(File.Exists(Path.Combine(root, "OUT", "INV2.dbf")));

				string received = local + ".back";
				manager.Receive("INV1.dbf", received);
				Assert.Equal("накладная", File.ReadAllText(received));
				File.Delete(received);

				manager.Delete("INV1.dbf");
				Assert.False(manager.Exists("INV1.dbf"));
			}
			finally
			{
				File.Delete(local);
				if (Directory.Exists(root))
					Directory.Delete(root, true);
			}
		}

		[Fact]
		public void PointsAreReadFromTheirAddresses()
		{
			ACCESS_POINT ftp = ACCESS_POINT.CreateFromUriString("ftp://bob:a:b@ftp.example:2121/in/");

			Assert.Equal(AccessPointProtocol.FTP, ftp.ActiveProtocolEnum);
			Assert.Equal("ftp.example", ftp.FTP_SERVER);
			Assert.Equal(2121, ftp.FTP_SERVER_PORT);
			Assert.Equal("a:b", ftp.FTP_PASSWORD);
			Assert.Equal(AccessPointProtocol.FILE, ACCESS_POINT.CreateFromUriString(@"C:\exchange").ActiveProtocolEnum);
			Assert.Equal("MAIL", new ACCESS_POINT { ActiveProtocolEnum = AccessPointProtocol.Mail }.ACTIVE_PROTOCOL);
			Assert.Throws<NotSupportedException>(() => new AccessPointManager(new ACCESS_POINT { ACTIVE_PROTOCOL = "MAIL" }).GetFiles("*"));
			Assert.Throws<NotSupportedException>(() => new AccessPointManager(new ACCESS_POINT { ACTIVE_PROTOCOL = "" }));
		}

		[Fact]
		public void DownloadedFilesAreCheckedByTheirCrc()
		{
			string root = Path.Combine(Path.GetTempPath(), "ap-" + Guid.NewGuid().ToString("N"));
			string target = Path.Combine(Path.GetTempPath(), "ap-to-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(root);
			Directory.CreateDirectory(target);
			try
			{
				File.WriteAllText(Path.Combine(root, "upd.zip"), "123456789");
				ACCESS_POINT point = new ACCESS_POINT { ACTIVE_PROTOCOL = "FILE", FILE_DIRECTORY = root };
				RemoteFileCollection files = new RemoteFileCollection();
				files.Add(RemoteFile.Create(point, "upd.zip", "UPD.ZIP", 1));
				files.Add(RemoteFile.Create(point, "upd.zip", "upd.zip", 0xCBF43926));

				Assert.Equal(new[] { "upd.zip" }, files.GetNamesArray());
				Assert.Equal(Path.Combine(target, "upd.zip"), files["UPD.zip"].Download(target));
				Assert.Throws<InvalidDataException>(() => RemoteFile.Create(point, "upd.zip", "bad.zip", 1).Download(target));
			}
			finally
			{
				Directory.Delete(root, true);
				Directory.Delete(target, true);
			}
		}

		[Fact]
		public void PlanVersionsAreReadFromTheirText()
		{
			Assert.Equal(new[] { "5.1.2", "5.1.3" }, ralraRex.CommonEx.UpdatePlan.UpdatePlanExtensions.ParseVersionString("5.1.2; 5.1.3;"));
			Assert.Equal(new Version(5, 1, 2), ralraRex.CommonEx.UpdatePlan.DbVersion_BL.Parse(" 5.1.2 ", "2020-03-05").Version);
			Assert.Null(ralraRex.CommonEx.UpdatePlan.DbVersion_BL.Parse("пять", null));
		}
	}
}
