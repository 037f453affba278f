using System.Reflection;
using System.Runtime.CompilerServices;
[assembly: AssemblyTitle("ralraRex.DownloadManager")]
[assembly: AssemblyProduct("ralraRex.DownloadManager")]
[assembly: AssemblyDate]
