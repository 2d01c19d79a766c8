/*
 * Fetches shell icons for drives, files and folders through SHGetFileInfo and caches them in a
 * 32-pixel ImageList and a 16-pixel ImageList. Each public getter queries the large size and then
 * the small size, as the IconSize chosen at construction allows. It returns the index from the
 * last query made, so with both sizes enabled it is the small list's index. Icons are keyed by
 * system icon index plus link overlay, so repeated requests reuse one entry. One SHFILEINFO field
 * is shared by every query and is read right after it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;


namespace AsyncDirectXTreeView
{
	#region Enum icon states

	/// <summary>
	/// Icon size constants.
	/// </summary>
	public enum IconSize
	{
		Small    = 1,
		Large    = 2,
		/// <summary>
		/// Has the value 3, so SizeExists treats it as containing both Small and Large.
		/// </summary>
		Multiple = Small | Large,
	}

	/// <summary>
	/// Folder state constants.
	/// </summary>
	public enum FolderState
	{
		Open   = 0,
		Closed = 1,
	}

	#endregion

	public class ImageListsEx : UserControl
	{
		#region Set-Get

		public ImageListsEx(Control parent)
		{
			this.Parent = parent;
			// Setting Parent places the control among the parent's child controls, and this
			// overload fills both lists.
			menIconSize = IconSize.Multiple;

			// initialize image lists
			InitializeLists();
		}

		public ImageListsEx(Control parent, IconSize iconSize)
		{
			this.Parent = parent;
			menIconSize = iconSize;

			// initialize image lists
			InitializeLists();
		}

		#endregion


		#region Events

		~ ImageListsEx()
		{
			Dispose(false);
		}

		// access -------------------------------------
		public ImageList LargeImageList
		{
			get { return milLargeIcons; }
		}

		public ImageList SmallImageList
		{
			get { return milSmallIcons; }
		}

		// helpers ------------------------------------
		private bool SizeExists(IconSize iconSize)
		{
			// True when every bit of iconSize is among the chosen sizes. For example, Large (2)
			// with Multiple (3) gives 2 & 3 = 2, which is true; Large with Small (1) gives 0,
			// which is false.
			return ((iconSize & menIconSize) == iconSize);
		}

		// dispose ------------------------------------
		protected override void Dispose(bool disposing)
		{
			// The flag makes repeated Dispose calls release the image lists only once.
			if (!mfDisposed)
			{
				if (disposing)
				{
					if (mctlOwner != null)
						mctlOwner.Dispose();

					if (milLargeIcons != null)
						milLargeIcons.Dispose();

					if (milSmallIcons != null)
						milSmallIcons.Dispose();
				}

				mfDisposed = true;
			}

			base.Dispose(disposing);
		}

		#endregion


		#region Designer generated code

		/// <summary>
		/// Initializes the component.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		// dispose -------------------------------------
		private System.ComponentModel.IContainer components = null;
		private bool mfDisposed = false;

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion

		// member declarations -------------------------
		private Shell32.SHFILEINFO mshFileInfo = new Shell32.SHFILEINFO();
		private Control            mctlOwner   = null;
		private ImageList          milLargeIcons = new ImageList();
		private ImageList          milSmallIcons = new ImageList();

		private IconSize menIconSize = IconSize.Small;

		/// <summary>
		/// Holds the index produced by the most recent GetIconIndex call, or -1 after a failed
		/// query.
		/// </summary>
		private int miIconIndex = 0;

		#region Public methods

		public int GetDriveIcon(string name, ref string display)
		{
			if (SizeExists(IconSize.Large))
				GetDriveIcon(IconSize.Large, name, ref display);

			if (SizeExists(IconSize.Small))
				GetDriveIcon(IconSize.Small, name, ref display);

			return miIconIndex;
		}

		public int GetFileIcon(string name, bool overlay)
		{
			if (SizeExists(IconSize.Large))
				GetFileIcon(IconSize.Large, name, overlay);

			if (SizeExists(IconSize.Small))
				GetFileIcon(IconSize.Small, name, overlay);

			return miIconIndex;
		}

		public int GetFolderIcon(string name, FolderState state)
		{
			if (SizeExists(IconSize.Large))
				GetFolderIcon(IconSize.Large, name, state);

			if (SizeExists(IconSize.Small))
				GetFolderIcon(IconSize.Small, name, state);

			return miIconIndex;
		}

		#endregion

		#region Private methods

		private int GetDriveIcon(IconSize iconSize, string name, ref string display)
		{
			// Unlike the file and folder lookups, the drive query asks for the display name and
			// does not pass SHGFI_USEFILEATTRIBUTES, so the shell inspects the real drive.
			Shell32.SHGFI attrib = Shell32.SHGFI.SHGFI_ICON | (iconSize == IconSize.Small ? Shell32.SHGFI.SHGFI_SMALLICON : Shell32.SHGFI.SHGFI_LARGEICON)
									| Shell32.SHGFI.SHGFI_SYSICONINDEX | Shell32.SHGFI.SHGFI_DISPLAYNAME;

			IntPtr result = Shell32.SHGetFileInfo(name, Shell32.FILE_ATTRIBUTE_NORMAL, ref mshFileInfo, (uint) Marshal.SizeOf(mshFileInfo), attrib);

			display = mshFileInfo.szDisplayName;

			return GetIconIndex(iconSize, result);
		}

		private int GetFileIcon(IconSize iconSize, string name, bool overlay)
		{
			// SHGFI_USEFILEATTRIBUTES makes the shell pick the icon from the name and the given
			// attribute, without needing the item to exist.
			uint attrib = Shell32.SHGFI_ICON | (iconSize == IconSize.Small ? Shell32.SHGFI_SMALLICON : Shell32.SHGFI_LARGEICON)
									| Shell32.SHGFI_USEFILEATTRIBUTES;

			if (overlay)
				attrib |= Shell32.SHGFI_LINKOVERLAY;

			IntPtr result = Shell32.SHGetFileInfo(name, Shell32.FILE_ATTRIBUTE_NORMAL, ref mshFileInfo, (uint) Marshal.SizeOf(mshFileInfo), attrib);

			return GetIconIndex(iconSize, result, overlay);
		}

		private int GetFolderIcon(IconSize iconSize, string name, FolderState state)
		{
			uint attrib = Shell32.SHGFI_ICON | (iconSize == IconSize.Small ? Shell32.SHGFI_SMALLICON : Shell32.SHGFI_LARGEICON)
									| Shell32.SHGFI_USEFILEATTRIBUTES;

			// Open is 0, so only an open folder adds SHGFI_OPENICON, and a closed folder gets the
			// default folder icon.
			if (state == FolderState.Open)
				attrib |= Shell32.SHGFI_OPENICON;

			IntPtr result = Shell32.SHGetFileInfo(name, Shell32.FILE_ATTRIBUTE_DIRECTORY, ref mshFileInfo, (uint) Marshal.SizeOf(mshFileInfo), attrib);

			return GetIconIndex(iconSize, result);
		}

		private int GetIconIndex(IconSize iconSize, IntPtr result, bool overlay = false)
		{
			// A zero handle from SHGetFileInfo means the query failed, and the index then becomes
			// -1.
			if (!result.Equals(IntPtr.Zero))
			{
				// The key comes from the system icon index and the link overlay, which the index
				// leaves out. Items sharing an icon reuse one image list entry.
				string key = "x" + mshFileInfo.iIcon + (overlay ? "o" : "");

				switch (iconSize)
				{
					case IconSize.Large:
						// Only the first request for a key adds an image; later requests just look
						// up its index.
						if (!milLargeIcons.Images.ContainsKey(key))
						{
							milLargeIcons.Images.Add(key, Icon.FromHandle(mshFileInfo.hIcon).Clone() as Icon);
						}

						miIconIndex = milLargeIcons.Images.IndexOfKey(key);

						break;

					case IconSize.Small:
						if (!milSmallIcons.Images.ContainsKey(key))
						{
							milSmallIcons.Images.Add(key, Icon.FromHandle(mshFileInfo.hIcon).Clone() as Icon);
						}

						miIconIndex = milSmallIcons.Images.IndexOfKey(key);

						break;
				}

				// Releases the icon handle that SHGetFileInfo created, while the list keeps the
				// clone made from it.
				User32.DestroyIcon(mshFileInfo.hIcon);
			}
			else
				miIconIndex = -1;

			return miIconIndex;
		}

		private void InitializeLists()
		{
			// set image lists
			milLargeIcons.ColorDepth = ColorDepth.Depth32Bit;
			// Both lists are sized here in the constructor, before any icon is added, whatever
			// IconSize was chosen.
			milLargeIcons.ImageSize  = new Size(32, 32);

			milSmallIcons.ColorDepth = ColorDepth.Depth32Bit;
			milSmallIcons.ImageSize  = new Size(16, 16);
		}

		#endregion
	}
}
