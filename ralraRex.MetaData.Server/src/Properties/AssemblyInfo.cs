using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("ralraRex.MetaData.Server.Tests")]
