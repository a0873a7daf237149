/*
 * Win32 interop for finding a top-level window by its title and sending it messages such as
 * WM_CLOSE, with the message and dialog result codes declared as constants.
 */
using System.Runtime.InteropServices;

namespace Cyclone.UserInterface;

/// <summary>
/// Native window lookup and messaging
/// </summary>
public static class WindowsApiHelper
{
    internal const uint WM_CLOSE = 0x0010;
    internal const uint WM_QUIT = 0x0012;
    internal const uint IDNO = 7;
    internal const uint IDCLOSE = 8;
    internal const uint WM_DESTROY = 0x0002;

    /// <summary>
    /// Passing 0 as the class name matches windows of any class.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "FindWindow", SetLastError = true)]
    internal static extern nint FindWindowByCaption(nint zeroOnly, string lpWindowName);

    [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
    internal static extern nint SendMessage(nint hWnd, uint msg, nint wParam, nint lParam);
}
