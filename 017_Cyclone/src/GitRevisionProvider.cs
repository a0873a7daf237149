/*
 * Reads the first line of the embedded "Cyclone.revision.txt" resource, returning null when the
 * resource is absent.
 */
using System.IO;
using System.Reflection;

namespace Cyclone
{
    internal class GitRevisionProvider
    {
        public static string GetHash()
        {
            Stream? stream = null;
            try
            {
                stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyclone.revision.txt");

                if (stream == null) return null;

                using StreamReader reader = new StreamReader(stream);
                // The reader now owns and disposes the stream, so clearing it stops the finally
                // block disposing it again.
                stream = null;
                return reader.ReadLine();
            }
            finally
            {
                if (stream != null)
                    stream.Dispose();
            }
        }
    }
}
