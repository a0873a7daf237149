/*
 * Runs the watchdog in a fresh temporary working directory. Construction must fail while the two
 * configured programs are missing. The first watchdog must start the missing back end, and a
 * second one must decline. The previous working directory is restored afterwards.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using FluentAssertions;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Solvato.WatchDog.Tests
{
    [TestClass]
    public class SolvatoWatchDogTest
    {
        [TestMethod]
        public void MissingBackEnd_IsStarted_OnlyByTheFirstWatchDog_AndBothProgramsMustExist()
        {
            string previous = Directory.GetCurrentDirectory();
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            Directory.SetCurrentDirectory(folder);
            try
            {
                // App.config names Cyclone.exe and Solvato.exe in the working directory.
                Action create = () => new SolvatoWatchDog();
                create.Should().Throw<FileNotFoundException>();

                // A shell script that creates a marker file, so the test can see the back end was
                // really launched; chmod makes it executable.
                File.WriteAllText("Cyclone.exe", "#!/bin/sh\ntouch started\n");
                Process.Start("/bin/chmod", "+x Cyclone.exe").WaitForExit();
                File.WriteAllText("Solvato.exe", string.Empty);
                var watchDog = new SolvatoWatchDog();
                try
                {
                    watchDog.StartService().Should().BeTrue();
                    SpinWait.SpinUntil(() => File.Exists(Path.Combine(folder, "started")), 30000).Should().BeTrue();
                    // A second instance, while the first is still running, must refuse to start.
                    new SolvatoWatchDog().StartService().Should().BeFalse();
                }
                finally
                {
                    watchDog.StopService();
                }
            }
            finally
            {
                Directory.SetCurrentDirectory(previous);
            }
        }
    }
}
