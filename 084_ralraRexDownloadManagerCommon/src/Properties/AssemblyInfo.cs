using System.Runtime.CompilerServices;

// The validators and exchange workers are internal; the tests reach them.
[assembly: InternalsVisibleTo("ralraRex.DownloadManager.Tests")]
