/*
 * Finds the COM port of the scale by running a WMI query for serial port captions through cmd. It
 * reads the digits after "COM" on the first caption that contains the scale's marker text. A
 * result of -1 means no such port or a failure, which IsScaleCableConnected maps to false.
 */
using System;
using System.Linq;
using Jaldetia.Common.Utilities.Logging;
using System.Diagnostics;


namespace Common.Business.Helpers;

public static class ScaleHelper
{
    /// <summary>
    /// Method to get the COM port number of the scale using WMI query
    /// </summary>
    /// <returns></returns>
    public static double ScalePortNumber()
    {
        try
        {
            // This is the length of "COM", skipped to reach the port digits.
            const int posCom = 3;
            var process = new Process();
            process.StartInfo.FileName = "cmd.exe";
            process.StartInfo.Arguments = "/C wmic path Win32_SerialPort get Caption /format:list";
            process.StartInfo.UseShellExecute = false; 

            // Redirect output to the calling process
            process.StartInfo.RedirectStandardOutput = true;

            process.StartInfo.CreateNoWindow = true;
            process.Start();

            // Output is read fully before WaitForExit so a full redirected pipe cannot block the
            // child.
            var output = process.StandardOutput.ReadToEnd();

            process.WaitForExit(); 
            
            var output_array = output.Split(new[] {"\r\n", "\r", "\n"}, StringSplitOptions.None);

            // Blank lines from the list format are removed before matching.
            output_array = output_array.Where(x => !string.IsNullOrEmpty(x)).ToArray();

            foreach (var element in output_array)
            {
                if (element.Contains("RADWAG"))
                {
                    var index  = element.IndexOf("COM");
                    // Reads all digits after "COM"; a line with no "COM" is skipped.
                    if (index < 0) continue;
                    // For example, "Caption=… (COM12)" puts index at "COM"; skipping three
                    // characters then collects "12", returned as 12.
                    var digits = new string(element.Skip(index + posCom).TakeWhile(c => c >= '0' && c <= '9').ToArray());
                    return digits.Length == 0 ? -1 : double.Parse(digits);
                }
            }
            
            return -1; 
        }
        catch (Exception e)
        {
            Logger.Log(e);
            return -1; 
        }
    }


    public static bool IsScaleCableConnected()
    {
        try
        {
            // ScalePortNumber already catches and logs its own exceptions, so this is true exactly
            // when a port number was found.
            return ScalePortNumber() != -1; 
        }
        catch (Exception e)
        {
            Logger.Log(e);
            return false;
        }
    }
}
