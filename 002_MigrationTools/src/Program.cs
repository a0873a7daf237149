/*
 * Reads /name=value switches into the database path, scripts folder, tool path and tool argument
 * template, then runs the migration synchronously and exits with 0 on success or -1 otherwise. A
 * malformed or unknown switch exits with -1 before any migration starts, and a repeated switch
 * keeps its last value.
 */
using Common.LoggerWrapper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MigrationTools
{
    class Program
    {
        private static List<string> ReceivedArguments { get; set; }

        private static void SetReceivedArguments(IReadOnlyCollection<string> args)
        {
            if (args != null && args.Count > 0)
            {
                // Arguments are kept as given; switches match case-insensitively, and values such
                // as paths and tool arguments keep their case.
                ReceivedArguments = args.ToList();
            }
            else
            {
                ReceivedArguments = new List<string>();
            }
        }

        static int Main(string[] args)
        {
            SetReceivedArguments(args);

            // Switches left out stay empty and are passed on as they are.
            string dbFilePath = string.Empty;
            string migrationsScriptsFolder = string.Empty;
            string toolPath = string.Empty;
            string toolArgs = string.Empty;

            foreach (var arg in ReceivedArguments)
            {
                // Help does not stop the run: after printing it, parsing and the migration carry
                // on.
                if (arg == "/?")
                {
                    Console.WriteLine("/db= - specify the path for the database");
                    Console.WriteLine("/migrations= - specify the path for the scripts to run on the db");
                    Console.WriteLine("/tool= - specify the path for the tool to be used for the migrations");
                    Console.WriteLine("/toolargs= - specify the arguments that the tool should receive");
                    continue;
                }

                // A count of 2 keeps any further '=' in the value, so /toolargs=--db={0} splits
                // into /toolargs and --db={0}.
                var parameter = arg.Split(new char[] { '=' }, 2);
                if (parameter.Length != 2)
                {
                    Console.WriteLine("Unknown argument format. please run the tool again with /?");
                    return -1;
                }
                switch (parameter[0].ToLower())
                {
                    case "/db":
                        dbFilePath = parameter[1];
                        continue;
                    case "/migrations":
                        migrationsScriptsFolder = parameter[1];
                        continue;
                    case "/tool":
                        toolPath = parameter[1];
                        continue;
                    case "/toolargs":
                        toolArgs = parameter[1];
                        continue;
                    default:
                        Console.WriteLine("Unknown argument. please run the tool again with /?");
                        return -1;
                }
            }

            // Blocks Main until the migration finishes; no logger is passed, so the migration uses
            // Logger.Instance.
            var migrationResult = DbMigrationTool.RunSQLiteMigration(toolPath, toolArgs, dbFilePath, migrationsScriptsFolder).GetAwaiter().GetResult();
            
            // Any false result, whatever its cause, maps to -1, the same code as a bad argument.
            return migrationResult ? 0 : -1;
        }
    }
}
