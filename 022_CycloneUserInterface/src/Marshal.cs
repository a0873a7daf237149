namespace Cyclone.UserInterface
{
    /// <summary>
    /// Releases Excel objects (it takes precedence over System.Runtime.InteropServices.Marshal in
    /// this namespace): COM wrappers are released, the Excel stand-in's plain objects need no release.
    /// </summary>
    internal static class Marshal
    {
        public static int ReleaseComObject(object o) =>
            System.Runtime.InteropServices.Marshal.IsComObject(o) ? System.Runtime.InteropServices.Marshal.ReleaseComObject(o) : 0;
    }
}
