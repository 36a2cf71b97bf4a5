/*
 * Lists and captures the desktop's windows through the X11 window system: the windows with a title that
 * are shown on the screen, and a window's area of the screen as a bitmap.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using ScreenShot.Contracts;

namespace ScreenShot
{
    public class X11ScreenShot : IScreenShot
    {
        private const int IsViewable = 2;

        public List<IWindow> GetWindows()
        {
            var windows = new List<IWindow>();
            var display = XOpenDisplay(IntPtr.Zero);
            if (display == IntPtr.Zero)
            {
                return windows;
            }
            try
            {
                AddWindows(display, XDefaultRootWindow(display), windows);
            }
            finally
            {
                XCloseDisplay(display);
            }
            return windows;
        }

        public Bitmap Capture(IntPtr hWnd)
        {
            var display = XOpenDisplay(IntPtr.Zero);
            if (display == IntPtr.Zero)
            {
                throw new InvalidOperationException("No X display to capture from.");
            }
            try
            {
                var attributes = new XWindowAttributes();
                if (XGetWindowAttributes(display, hWnd, ref attributes) == 0)
                {
                    throw new ArgumentException("No such window: " + hWnd);
                }
                XTranslateCoordinates(display, hWnd, XDefaultRootWindow(display), 0, 0, out var x, out var y, out _);

                var bitmap = new Bitmap(attributes.width, attributes.height);
                using (var graphics = Graphics.FromImage(bitmap))
                {
                    graphics.CopyFromScreen(x, y, 0, 0, bitmap.Size);
                }
                return bitmap;
            }
            finally
            {
                XCloseDisplay(display);
            }
        }

        // A window with a title stands for itself; an untitled one (a window manager's frame, say) for its children.
        private static void AddWindows(IntPtr display, IntPtr parent, List<IWindow> windows)
        {
            if (XQueryTree(display, parent, out _, out _, out var children, out var count) == 0)
            {
                return;
            }
            try
            {
                for (var i = 0; i < count; i++)
                {
                    var window = Marshal.ReadIntPtr(children, i * IntPtr.Size);
                    var attributes = new XWindowAttributes();
                    if (XGetWindowAttributes(display, window, ref attributes) == 0 || attributes.map_state != IsViewable)
                    {
                        continue;
                    }

                    if (XFetchName(display, window, out var name) != 0 && name != IntPtr.Zero)
                    {
                        windows.Add(new Window { HandleInt32 = window.ToInt32(), Title = Marshal.PtrToStringAnsi(name) });
                        XFree(name);
                    }
                    else
                    {
                        AddWindows(display, window, windows);
                    }
                }
            }
            finally
            {
                if (children != IntPtr.Zero)
                {
                    XFree(children);
                }
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct XWindowAttributes
        {
            public int x, y, width, height, border_width, depth;
            public IntPtr visual, root;
            public int c_class, bit_gravity, win_gravity, backing_store;
            public UIntPtr backing_planes, backing_pixel;
            public int save_under;
            public IntPtr colormap;
            public int map_installed, map_state;
            public IntPtr all_event_masks, your_event_mask, do_not_propagate_mask;
            public int override_redirect;
            public IntPtr screen;
        }

        [DllImport("libX11.so.6")]
        private static extern IntPtr XOpenDisplay(IntPtr name);

        [DllImport("libX11.so.6")]
        private static extern int XCloseDisplay(IntPtr display);

        [DllImport("libX11.so.6")]
        private static extern IntPtr XDefaultRootWindow(IntPtr display);

        [DllImport("libX11.so.6")]
        private static extern int XQueryTree(IntPtr display, IntPtr window, out IntPtr root, out IntPtr parent, out IntPtr children, out int count);

        [DllImport("libX11.so.6")]
        private static extern int XFetchName(IntPtr display, IntPtr window, out IntPtr name);

        [DllImport("libX11.so.6")]
        private static extern int XGetWindowAttributes(IntPtr display, IntPtr window, ref XWindowAttributes attributes);

        [DllImport("libX11.so.6")]
        private static extern bool XTranslateCoordinates(IntPtr display, IntPtr source, IntPtr destination, int sourceX, int sourceY, out int x, out int y, out IntPtr child);

        [DllImport("libX11.so.6")]
        private static extern int XFree(IntPtr data);
    }
}
