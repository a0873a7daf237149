/*
 * Lists the files in the folder that Utils maps to the given type, keeping only paths ending in
 * "txt" or "log".
 */
using System;
using System.IO;
using System.Linq;

namespace Common
{
    public static class FileGrabber
    {
        public static string[] GrabFiles(E_FileType fileTypeToGrab)
        {
            return Directory.GetFiles(Utils.getInstance().getLogsFolderPath(fileTypeToGrab)).Where(x => x.EndsWith("txt") || x.EndsWith("log")).ToArray();
        }
    }
}
