using System;
using System.Runtime.InteropServices;

namespace AsyncDirectXTreeView
{
	public static class Shell32
	{
		#region Constant fields

		public const uint FILE_ATTRIBUTE_DIRECTORY = 0x00000010;
		public const uint FILE_ATTRIBUTE_NORMAL    = 0x00000080;

		public const uint SHGFI_ICON              = 0x000000100;
		public const uint SHGFI_DISPLAYNAME       = 0x000000200;
		public const uint SHGFI_TYPENAME          = 0x000000400;
		public const uint SHGFI_ATTRIBUTES        = 0x000000800;
		public const uint SHGFI_ICONLOCATION      = 0x000001000;
		public const uint SHGFI_EXETYPE           = 0x000002000;
		public const uint SHGFI_SYSICONINDEX      = 0x000004000;
		public const uint SHGFI_LINKOVERLAY       = 0x000008000;
		public const uint SHGFI_SELECTED          = 0x000010000;
		public const uint SHGFI_ATTR_SPECIFIED    = 0x000020000;
		/// <summary>
		/// Large is zero, so it is the default whenever the small flag is absent.
		/// </summary>
		public const uint SHGFI_LARGEICON         = 0x000000000;
		public const uint SHGFI_SMALLICON         = 0x000000001;
		public const uint SHGFI_EXTRALARGE        = 0x000000002;
		public const uint SHGFI_JUMBO             = 0x000000004;
		/// <summary>
		/// Open icon shares 0x2 with extra large, and shell icon size shares 0x4 with jumbo. The
		/// meaning depends on the other flags passed.
		/// </summary>
		public const uint SHGFI_OPENICON          = 0x000000002;
		public const uint SHGFI_SHELLICONSIZE     = 0x000000004;
		public const uint SHGFI_PIDL              = 0x000000008;
		public const uint SHGFI_USEFILEATTRIBUTES = 0x000000010;
		public const uint SHGFI_ADDOVERLAYS       = 0x000000020;
		public const uint SHGFI_OVERLAYINDEX      = 0x000000040;

		/// <summary>
		/// Field order and sizes must match the native structure exactly, because it is filled in
		/// place through ref.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct SHFILEINFO
		{
			public IntPtr hIcon;
			public int    iIcon;
			public uint   dwAttributes;
			/// <summary>
			/// 260 characters is the fixed native path buffer. The display name is cut there.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
			public string szDisplayName;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
			public string szTypeName;
		};

		/// <summary>
		/// A flags enum so the typed overload of SHGetFileInfo can take combined values. The values
		/// must equal the constants above.
		/// </summary>
		[Flags]
		public enum SHGFI
		{
			SHGFI_ICON              = 0x000000100,         // get icon
			SHGFI_DISPLAYNAME       = 0x000000200,         // get display name
			SHGFI_TYPENAME          = 0x000000400,         // get type name
			SHGFI_ATTRIBUTES        = 0x000000800,         // get attributes
			SHGFI_ICONLOCATION      = 0x000001000,         // get icon location
			SHGFI_EXETYPE           = 0x000002000,         // return exe type
			SHGFI_SYSICONINDEX      = 0x000004000,         // get system icon index
			SHGFI_LINKOVERLAY       = 0x000008000,         // put a link overlay on icon
			SHGFI_SELECTED          = 0x000010000,         // show icon in selected state
			SHGFI_ATTR_SPECIFIED    = 0x000020000,         // get only specified attributes
			SHGFI_LARGEICON         = 0x000000000,         // get large icon
			SHGFI_SMALLICON         = 0x000000001,         // get small icon
			SHGFI_EXTRALARGE        = 0x000000002,         // get xtra large icon
			SHGFI_JUMBO             = 0x000000004,         // get jumbo icon
			SHGFI_OPENICON          = 0x000000002,         // get open icon
			SHGFI_SHELLICONSIZE     = 0x000000004,         // get shell size icon
			SHGFI_PIDL              = 0x000000008,         // pszPath is a pidl
			SHGFI_USEFILEATTRIBUTES = 0x000000010,         // use passed dwFileAttribute
			SHGFI_ADDOVERLAYS       = 0x000000020,         // apply the appropriate overlays
			SHGFI_OVERLAYINDEX      = 0x000000040,         // Get the index of the overlay in the upper 8 bits of the iIcon
		}

		#endregion

		// file pathname / pidl return - us sizeof(SHFILEINFO)
		[DllImport("shell32.dll", EntryPoint = "SHGetFileInfo")]
		public static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttribs, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);

		// file pathname / pidl return - us sizeof(SHFILEINFO)
		[DllImport("shell32.dll", EntryPoint = "SHGetFileInfo")]
		public static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttribs, ref SHFILEINFO psfi, uint cbFileInfo, SHGFI uFlags);
	}
}
