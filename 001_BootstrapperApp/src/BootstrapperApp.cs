/*
 * Runs a WiX bootstrapper's custom installer UI. Run logs the engine command and walks the
 * command-line arguments through a small state machine to collect a printer type, a printer IP, a
 * printer to reveal and a /cyclone switch. It then builds an InstallerStateTable around the chosen
 * window and binds the window to that table's state data. Closing the window shuts down the
 * dispatcher loop that Run blocks on. The table's InstallationResult, or -1 if anything threw, is
 * then passed to Engine.Quit.
 */
using BootstrapperApp;
using Common.Business.Helpers;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System;
using System.Windows;
using System.Windows.Threading;
using System.Threading;

namespace BootstrapperApp
{
    public class BootstrapperApp : BootstrapperApplication
    {
        public const string mainAppName = "ZalneVik PolyJet Job Manager";
        /// <summary>
        /// In Idle the next argument is scanned for a switch; in each other state the next argument
        /// is taken as that switch's value, and parsing returns to Idle.
        /// </summary>
        private enum CommandLineParserState
        {
             Idle,
             PrinterType,
             PrinterIp,
             RevealPrinter
        };
         /// <summary>
         /// Set in Run so the window's Closed handler can stop the message loop that Run starts
         /// later on this same thread.
         /// </summary>
         public static Dispatcher BootstrapperDispatcher
        {
            get;
            private set;
        }
        
        protected override void Run()
        {
            Log.Init(this);
            Log.Verbose("Launching custom PolyJet Job Manager Installer UX");

            BootstrapperDispatcher = Dispatcher.CurrentDispatcher;
            Log.Standard("Command.Action " + 
                Command.Action.ToString());
            Log.Standard("Command.Display " +
                Command.Display.ToString());
            Log.Standard("Command.Relation " +
                Command.Relation.ToString());

            // Stays -1 as the exit code for Engine.Quit if any step below throws before the
            // table's result is read.
            var result = -1;
                try
            {

                string[] args = Command.GetCommandLineArgs();
                var printerIpAddr = "";
                var revealPrinter = "";
                var printerType = "";
                var runCycloneUX = false;
                var reboot = false;
                var cmdlineParserState = CommandLineParserState.Idle;

                // Default window, replaced by CycloneView when a /cyclone argument is seen.
                Window view = new MainView();
                foreach (var arg in args)
                {
                     switch(cmdlineParserState)
                    {
                        case CommandLineParserState.Idle:
                            // Matching is a case-insensitive substring search, so "/PRINTERTYPE"
                            // also counts. If one argument holds several switches, the last
                            // matching check wins: an argument containing both /printerType and
                            // /printerIp leaves the state at PrinterIp.
                            if (arg.IndexOf("/printerType", StringComparison.InvariantCultureIgnoreCase) >= 0)
                            {
                                cmdlineParserState = CommandLineParserState.PrinterType;
                            }
                            if (arg.IndexOf("/printerIp", StringComparison.InvariantCultureIgnoreCase) >= 0)
                            {
                                cmdlineParserState = CommandLineParserState.PrinterIp;
                            }
                            if (arg.IndexOf("/revealPrinter", StringComparison.InvariantCultureIgnoreCase) >= 0)
                            {
                                cmdlineParserState = CommandLineParserState.RevealPrinter;
                            }
                            // /cyclone takes no value, so the state stays Idle and the next
                            // argument is still scanned for switches.
                            if (arg.IndexOf("/cyclone", StringComparison.InvariantCultureIgnoreCase) >= 0)
                            {
                                Log.Standard("Running as " + 
                                    Environment.UserName);

                                try
                                {
                                    // Under the SYSTEM account, the original bundle is relaunched
                                    // with /cyclone on the interactive desktop session, and this
                                    // process exits.
                                    if (Environment.UserName.ToLower() == "system")
                                    {
                                        Log.Standard(String.Format("Running as {0}. Re-run as interactive user", 
                                            Environment.UserName));

                                        var reExecPath = "\"" + Engine.StringVariables["WixBundleOriginalSource"] + "\" /cyclone";
                                        Log.Standard(String.Format("Re-executing path: [{0}]", reExecPath));

                                        RunProcessOnDesktopSessionHelper.LaunchProcess(reExecPath);

                                        //Wait for the new process to spawn before we exit
                                        Thread.Sleep(100);
                                        Environment.Exit(0);

                                    }
                                }
                                catch (Exception retryExc)
                                {
                                    // A failed relaunch is logged and reported, but installation
                                    // continues under the current account.
                                    var errMsg = String.Format("Failed to re-execute installer. Execution will continue under {0}.",
                                        Environment.UserName);
                                    Log.Standard(errMsg);
                                    Log.Standard(retryExc.ToString());
                                    ErrorNotifier.Send(retryExc, errMsg, sendCustomData: false);
                               
                                }
                                // Reached when not running as SYSTEM or when the relaunch failed,
                                // so these flags and the CycloneView are set in both cases.
                                reboot = true;
                                runCycloneUX = true;
                                view = new CycloneView();

                                Log.Standard("Got Cyclone arg");
                            }
                            break;
                        // Values are stored verbatim without checks, and a repeated switch
                        // overwrites the earlier value. A switch given as the last argument leaves
                        // its value as an empty string.
                        case CommandLineParserState.PrinterType:
                            printerType = arg;
                            Log.Standard("Got custom printer type: " + arg);
                            cmdlineParserState = CommandLineParserState.Idle;
                            break;
                        case CommandLineParserState.RevealPrinter:
                            revealPrinter = arg;
                            Log.Standard("Got special printer to reveal: " + arg);
                            cmdlineParserState = CommandLineParserState.Idle;
                            break;
                        case CommandLineParserState.PrinterIp:
                            printerIpAddr = arg;
                            Log.Standard("Got custom printer IP: " + arg);
                            cmdlineParserState = CommandLineParserState.Idle;
                            break;
                    }
                }
                // Switches that were never given reach the table as empty strings.
                var stateTable = new InstallerStateTable(this,
                    view as IInstallerView,
                    printerType,
                    printerIpAddr,
                    revealPrinter,
                    runCycloneUX,
                    reboot);

                view.DataContext = stateTable.InstallerStateData;
                view.Closed += delegate
                {
                    BootstrapperDispatcher.InvokeShutdown();
                };

                // In other display modes the window stays hidden, but the table is still started
                // and the loop still runs.
                if ((Command.Display == Display.Full) ||
                    (Command.Display == Display.Passive))
                {
                    view.Show();                
                }

                // Start is called before Dispatcher.Run, which blocks until InvokeShutdown is
                // called from the Closed handler.
                stateTable.Start();
                Dispatcher.Run();

                // Read only after the message loop has ended.
                result = stateTable.InstallationResult;
            }
            catch (Exception ex)
            {
                Log.Error("Failed to run Bootstrapper ", ex);
                ErrorNotifier.Send(ex, "", null, false);
            }
            // Reached on both success and failure, so the engine always gets an exit code.
            Engine.Quit(result);            
        } 
    }    
}
