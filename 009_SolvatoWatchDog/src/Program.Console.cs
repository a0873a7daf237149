using Common.Shared;

namespace Solvato.WatchDog
{
    static partial class Program
    {
        /// <summary>
        /// Gives the console host a console window (Common.Shared's ConsoleWindow does the work).
        /// </summary>
        private static void ShowConsole()
        {
            ConsoleWindow.Create();
        }
    }
}
