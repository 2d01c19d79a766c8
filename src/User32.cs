using System;
using System.Runtime.InteropServices;

namespace AsyncDirectXTreeView
{
	public static class User32
	{
		/// <summary> Import "GetDC" from "user32.dll"</summary>
		[DllImport("user32.dll", EntryPoint = "GetDC")]
		public static extern IntPtr GetDC(IntPtr hWnd);

		/// <summary> Import "ReleaseDC" from "user32.dll"</summary>
		[DllImport("user32.dll", EntryPoint = "ReleaseDC")]
		public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

		/// <summary> Import "DestroyIcon" from "user32.dll"</summary>
		[DllImport("user32.dll", EntryPoint = "DestroyIcon")]
		public static extern bool DestroyIcon(IntPtr hIcon);
	}
}
