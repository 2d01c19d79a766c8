using System;

namespace AsyncDirectXTreeView
{
	public class ConvertTo
	{
		#region Conversion Methods

		public static FolderState FolderState(object value)
		{
			// Matching is case-insensitive. A null value throws; an unknown name throws
			// ArgumentException.
			return (FolderState) Enum.Parse(typeof (FolderState), value.ToString(), true);
		}

		public static IconSize IconSize(object value)
		{
			// Numeric text such as "5" is accepted even when no single member has that value.
			return (IconSize) Enum.Parse(typeof (IconSize), value.ToString(), true);
		}

		#endregion
	}
}
