/*
 * Stand-in for the native Windows screen library: lists and captures the X screens through libX11.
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
    [DllImport(X11)] static extern nint XOpenDisplay(nint name);
    [DllImport(X11)] static extern int XScreenCount(nint display);
    [DllImport(X11)] static extern int XDefaultScreen(nint display);
    [DllImport(X11)] static extern int XDisplayWidthMM(nint display, int screen);
    [DllImport(X11)] static extern int XDisplayHeightMM(nint display, int screen);
    [DllImport(X11)] static extern int XDisplayWidth(nint display, int screen);
    [DllImport(X11)] static extern int XDisplayHeight(nint display, int screen);
    [DllImport(X11)] static extern nint XRootWindow(nint display, int screen);
    [DllImport(X11)] static extern nint XGetImage(nint display, nint drawable, int x, int y, int width, int height, ulong planes, int format);
    [DllImport(X11)] static extern int XDestroyImage(nint image);
    [DllImport(X11)] static extern bool XQueryPointer(nint display, nint window, out nint root, out nint child, out int rootX, out int rootY, out int x, out int y, out int mask);

    private static readonly nint Display = XOpenDisplay(0);

    public static int GetActiveDisplays(DisplayInfo[] displays, int max)
    {
        int count = Math.Min(XScreenCount(Display), max), left = 0;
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

    /* Copies a region of a screen as opaque BGRA; a region outside the screen fails. */
    public static bool CaptureDisplay(int id, int x, int y, int width, int height, byte[] buffer)
    {
        if (x < 0 || y < 0 || x + width > XDisplayWidth(Display, id) || y + height > XDisplayHeight(Display, id))
            return false;
        var image = XGetImage(Display, XRootWindow(Display, id), x, y, width, height, ulong.MaxValue, 2);
        Marshal.Copy(Marshal.ReadIntPtr(image, 16), buffer, 0, width * height * 4);
        XDestroyImage(image);
        for (var alpha = 3; alpha < buffer.Length; alpha += 4)
            buffer[alpha] = 255;
        return true;
    }

    public static bool GetCursorPosition(int id, out int x, out int y) =>
        XQueryPointer(Display, XRootWindow(Display, id), out _, out _, out x, out y, out _, out _, out _);
}
