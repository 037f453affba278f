using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("ralraRex.Dictionary.Client.Tests")]
