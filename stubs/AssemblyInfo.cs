// The host (example/) and the tests reach the stand-in engine's object lists, as the editor does.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Example")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Shop.Tests")]
