/*
 * Stand-in for the native Windows screen library: lists the screens of the X server in DISPLAY through libX11.
 */
using System.Runtime.InteropServices;

public static class WinScreenStreamLib
{
    public class DisplayInfo
    {
        public int id, width, height, left, top;
        public bool isPrimary;
        public float dpiX, dpiY;
    }

    private const string X11 = "libX11.so.6";
    [DllImport(X11)] private static extern IntPtr XOpenDisplay(IntPtr name);
    [DllImport(X11)] private static extern int XScreenCount(IntPtr display);
    [DllImport(X11)] private static extern int XDefaultScreen(IntPtr display);
    [DllImport(X11)] private static extern int XDisplayWidth(IntPtr display, int screen);
    [DllImport(X11)] private static extern int XDisplayHeight(IntPtr display, int screen);
    [DllImport(X11)] private static extern int XDisplayWidthMM(IntPtr display, int screen);
    [DllImport(X11)] private static extern int XDisplayHeightMM(IntPtr display, int screen);

    private static readonly IntPtr Display = XOpenDisplay(IntPtr.Zero);

    /* Screens stand side by side. */
    public static int GetActiveDisplays(DisplayInfo[] displays, int max)
    {
        int count = Display == IntPtr.Zero ? 0 : Math.Min(XScreenCount(Display), max), left = 0;
        for (var i = 0; i < count; left += displays[i++].width)
        {
            int width = XDisplayWidth(Display, i), height = XDisplayHeight(Display, i);
            displays[i] = new DisplayInfo
            {
                id = i, width = width, height = height, left = left, isPrimary = i == XDefaultScreen(Display),
                dpiX = width * 25.4f / XDisplayWidthMM(Display, i), dpiY = height * 25.4f / XDisplayHeightMM(Display, i)
            };
        }
        return count;
    }
}
