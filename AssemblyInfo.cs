// Net is internal; the tests and the server stand-in (stubs/Server) drive it as the game does. Not the game's code: kept out of src/.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Game.Tests")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Server")]
