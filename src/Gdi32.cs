/*
 * Takes a dimmed snapshot of a control's on-screen pixels and shows it on another control. BitBlt
 * copies the source's window pixels into a new bitmap. The bitmap is then washed with a
 * half-transparent window-colored brush and set as the target's background image, and the target
 * is made visible.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;

namespace AsyncDirectXTreeView
{
    public static class Gdi32
    {
        /// <summary>
        /// This GDI raster operation copies the source pixels unchanged.
        /// </summary>
        private const int SRCCOPY = 0x00CC0020;

        /// <summary> Import "BitBlt" from "gdi32.dll"</summary>
        [DllImport("gdi32.dll", EntryPoint = "BitBlt")]
        public static extern bool BitBlt(IntPtr hdcDest, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, Int32 dwRop);

        /// <summary>
        /// Alpha 128 of 255 gives roughly half opacity. The one static brush is shared by every
        /// call.
        /// </summary>
        private static SolidBrush moFillBrush = new SolidBrush(Color.FromArgb(128, SystemColors.Window));

        public static void Snapshot(Control source, Control target)
        {
            // Get device-context for source
            IntPtr sourceDC = User32.GetDC(source.Handle);

            // Create a destination bitmap and device-context for target
            Bitmap targetBmp = new Bitmap(source.Width - 2, source.Height - 2);

            // For a 200x200 source the bitmap is 198x198. The pixels from the source origin are
            // drawn starting at (1,1).
            using (Graphics gfx = Graphics.FromImage(targetBmp))
            {
                IntPtr targetDC = gfx.GetHdc();

                // Copy the pixels
                Gdi32.BitBlt(targetDC, 1, 1, targetBmp.Width, targetBmp.Height, sourceDC, 0, 0, SRCCOPY);
                User32.ReleaseDC(source.Handle, sourceDC);
                // The HDC has to be released before FillRectangle, because gfx cannot draw while
                // its HDC is held.
                gfx.ReleaseHdc(targetDC);
                gfx.FillRectangle(moFillBrush, 0, 0, targetBmp.Width, targetBmp.Height);
            }

            // show the result on the target, releasing the previous snapshot
            if (target.BackgroundImage != null)
                target.BackgroundImage.Dispose();
            // The target owns the bitmap from here on, and it is disposed on the next call.
            target.BackgroundImage = targetBmp;
            target.Visible = true;
            // Pumps messages so the target paints before the caller continues its work on the UI
            // thread.
            Application.DoEvents();
        }
    }
}
