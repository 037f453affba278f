/*
 * Checks VersionFile, a version with its patches. It covers saving and loading through
 * VersionFileStore, the rules a patch must meet, the difference between two files, and the parsing
 * of update and patch folder names with VersionedPath.
 */
using System;
using System.IO;
using System.Linq;
using ralraRex.Hosts;
using Xunit;

namespace ralraRex.Hosts.Tests
{
	public class VersionFileTests
	{
		private static DatedVersionNumber2 V(string version, int day = 1)
		{
			return new DatedVersionNumber2(new VersionNumber2(version), new DateTime(2020, 5, day));
		}

		[Fact]
		public void VersionFileIsSavedAndLoadedWithItsPatchesSorted()
		{
			string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			Directory.CreateDirectory(dir);
			try
			{
				var store = new VersionFileStore(dir);
				// Patches are given out of order, 13 before 2.
				store.Save(new VersionFile(V("2.1.0.514"), V("2.1.0.514.13", 3), V("2.1.0.514.2", 2)));

				VersionFile read = store.Load();

				Assert.Equal("2.1.0.514", read.Version.VersionNumber.ToString());
				// They come back sorted by number, 2 before 13, not as text, and each keeps its
				// own date.
				Assert.Equal(new[] { 2, 13 }, read.Patches.Select(p => p.VersionNumber.Patch).ToArray());
				Assert.Equal(new DateTime(2020, 5, 3), read.Patches[1].Date);
				// ToString shows the newest patch's full version, then the patch numbers in
				// brackets.
				Assert.Equal("2.1.0.514.13 (2,13)", read.ToString());
			}
			finally
			{
				Directory.Delete(dir, true);
			}
		}

		[Fact]
		public void PatchMustBelongToTheUpdateAndBeNewer()
		{
			// Each rule throws a plain Exception: a patch from another update, a patch not newer
			// than the file's own version, and a duplicate patch.
			Assert.Throws<Exception>(() => new VersionFile(V("2.1.0.514"), V("2.1.0.515.1")));
			Assert.Throws<Exception>(() => new VersionFile(V("2.1.0.514.5"), V("2.1.0.514.3")));
			Assert.Throws<Exception>(() => new VersionFile(V("2.1.0.514"), V("2.1.0.514.3"), V("2.1.0.514.3")));
		}

		[Fact]
		public void DiffGivesWhatTheOtherFileHasBeyondThisOne()
		{
			var client = new VersionFile(V("2.1.0.514"), V("2.1.0.514.1"));
			var server = new VersionFile(V("2.1.0.514"), V("2.1.0.514.1"), V("2.1.0.514.2"));
			var newer = new VersionFile(V("2.1.0.515"));

			// Against a server with one more patch, the diff is that patch; against a newer
			// update, the diff is that update.
			Assert.Equal(new[] { "2.1.0.514.2" }, client.GetDiffVersions(server).Select(v => v.VersionNumber.ToString()).ToArray());
			Assert.Equal(new[] { "2.1.0.515" }, client.GetDiffVersions(newer).Select(v => v.VersionNumber.ToString()).ToArray());
			// A newer file gets nothing from an older one, and ContainsVersion holds only for the
			// file that has every patch of the other.
			Assert.Empty(newer.GetDiffVersions(client));
			Assert.True(server.ContainsVersion(client));
			Assert.False(client.ContainsVersion(server));
		}

		[Fact]
		public void UpdateFoldersAreOrderedByVersionAndForeignNamesSkipped()
		{
			// Folder names without the update_ or patch_ prefix, or whose version doesn't parse,
			// are skipped. The rest are sorted by version, so patch 514.3 sits between updates 514
			// and 515.
			var paths = VersionedPath.ConvertAny(new[] { "patch_2.1.0.514.3", "update_2.1.0.515", "readme", "update_2.1.0.514", "patch_x" }, VersionedPathEntry.Dir);

			Assert.Equal(new[] { "update_2.1.0.514", "patch_2.1.0.514.3", "update_2.1.0.515" }, paths.Select(p => p.Path).ToArray());
			Assert.Equal(VersionedPathType.Patch, paths[1].Type);
		}
	}
}
