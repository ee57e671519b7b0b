// Net is internal; the tests and the server stand-in drive it as the game does.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Game.Tests")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Server")]
