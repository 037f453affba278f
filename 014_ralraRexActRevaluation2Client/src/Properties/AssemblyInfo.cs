using System.Runtime.CompilerServices;

// The movement tests reach the validators and utilities the part keeps internal.
[assembly: InternalsVisibleTo("ralraRex.Movement.Tests")]
