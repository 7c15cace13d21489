using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("QuameRo.Tests")]
