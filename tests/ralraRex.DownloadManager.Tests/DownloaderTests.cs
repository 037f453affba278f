/*
 * Exercises SimpleDownloader against a local folder used as the remote side. It lists files by
 * mask, downloads one file, sends a file back and refuses an HTTP address for listing. Both
 * folders are unique temporary directories, and the finally block removes them even when an
 * assertion fails.
 */
using System;
using System.IO;
using System.Linq;
using ralraRex.DownloadManager;
using Xunit;

namespace ralraRex.DownloadManager.Tests
{
    public class DownloaderTests
    {
        [Fact]
        public void FolderUrlIsListedByMaskDownloadedAndSentTo()
        {
            string remote = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            string local = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(remote);
            Directory.CreateDirectory(local);
            try
            {
                File.WriteAllText(Path.Combine(remote, "price.zip"), "price");
                File.WriteAllText(Path.Combine(remote, "readme.txt"), "text");
                var downloader = new SimpleDownloader();

                // The mask must leave out readme.txt, so exactly one entry remains, compared by
                // file name alone.
                string[] listed = downloader.ListFolderContents(remote, "*.zip");
                Assert.Equal(new[] { "price.zip" }, listed.Select(Path.GetFileName).ToArray());

                downloader.Download(remote, "price.zip", local);
                Assert.Equal("price", File.ReadAllText(Path.Combine(local, "price.zip")));

                string answer = Path.Combine(local, "answer.xml");
                File.WriteAllText(answer, "12345");
                // The answer file holds five characters, and Send must return 5 and copy it into
                // the remote folder under the same name.
                Assert.Equal(5, downloader.Send(remote, answer));
                Assert.True(File.Exists(Path.Combine(remote, "answer.xml")));

                // Folder listing must refuse an http address with NotSupportedException.
                Assert.Throws<NotSupportedException>(() => downloader.ListFolderContents("http://localhost/", "*"));
            }
            finally
            {
                Directory.Delete(remote, true);
                Directory.Delete(local, true);
            }
        }
    }
}
