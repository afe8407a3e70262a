/*
 * Declares sequential-layout structs that mirror the Win32 WINDOWPLACEMENT, POINT and RECT
 * layouts, so that GetWindowPlacement fills one directly and SetWindowPlacement reads one back.
 * The field order and the int types must stay as they are, or the native calls misread the memory.
 */
using System;
using System.Runtime.InteropServices;

namespace AlbumArtOrganizer.Model
{
    /// <summary>
    /// The Win32 WINDOWPLACEMENT layout, kept in the user settings so the window reopens where it
    /// was closed.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct WindowPlacement
    {
        /// <summary>
        /// Win32 expects this field to hold the structure's size in bytes before SetWindowPlacement
        /// is called.
        /// </summary>
        public int length;
        public int flags;
        public int showCmd;
        public POINT minPosition;
        public POINT maxPosition;
        public RECT normalPosition;

        [DllImport("user32.dll")]
        public static extern bool GetWindowPlacement(IntPtr hWnd, out WindowPlacement lpwndpl);

        [DllImport("user32.dll")]
        public static extern bool SetWindowPlacement(IntPtr hWnd, [In] ref WindowPlacement lpwndpl);
    }

    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct POINT
    {
        public int X;
        public int Y;
    }

    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }
}
