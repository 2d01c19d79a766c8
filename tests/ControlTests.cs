/*
 * Checks three controls on their own, each on a throwaway Form disposed at the end: the image
 * lists that hand out one icon index per file kind, parsing of text into the enums, and when the
 * video player control shows itself.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace AsyncDirectXTreeView.Tests
{
	public class ControlTests
	{
		[Fact]
		public void ImageListsFillTheListsOfTheirSizeWithOneEntryPerKind()
		{
			using (var owner = new Form())
			{
				var both  = new ImageListsEx(owner, IconSize.Multiple);
				var small = new ImageListsEx(owner, IconSize.Small);

				// Names that share an extension share one index, so a.txt and b.txt match while
				// c.log adds a second kind; with IconSize.Multiple each kind lands in both lists,
				// giving counts of 2.
				int text = both.GetFileIcon("a.txt", false);
				Assert.Equal(text, both.GetFileIcon("b.txt", false));
				Assert.NotEqual(text, both.GetFileIcon("c.log", false));
				Assert.Equal(2, both.SmallImageList.Images.Count);
				Assert.Equal(2, both.LargeImageList.Images.Count);
				// Passing true for the same name must yield another index than false.
				Assert.NotEqual(text, both.GetFileIcon("a.txt", true));

				// A Small-only instance fills just the small list.
				small.GetFileIcon("a.txt", false);
				Assert.Equal(1, small.SmallImageList.Images.Count);
				Assert.Equal(0, small.LargeImageList.Images.Count);
			}
		}

		[Fact]
		public void ConvertToParsesNamesInAnyCaseAndNumbers()
		{
			Assert.Equal(FolderState.Open, ConvertTo.FolderState("oPEN"));
			Assert.Equal(IconSize.Large, ConvertTo.IconSize("large"));
			// Numeric text parses as well as names.
			Assert.Equal(IconSize.Large, ConvertTo.IconSize("2"));
			Assert.Throws<ArgumentException>(() => ConvertTo.FolderState("Ajar"));
		}

		[Fact]
		public void ThePlayerIsShownWhilePlayingOrPausedAfterItOpens()
		{
			using (var owner = new Form())
			{
				var player = new AviPlayerEx {Visible = false};
				owner.Controls.Add(player);
				// The form must be shown, since a child's Visible reads false while its parent is
				// hidden, and the later Visible checks could not pass.
				owner.Show();

				// Play before any Open neither plays nor shows the control.
				player.Play();
				Assert.False(player.Visible || player.Playing);

				// Once opened, the control is visible exactly while playing or paused, and Stop
				// hides it again.
				player.Open("indicator.avi", true);
				player.Play();
				Assert.True(player.Visible && player.Playing && !player.Paused);
				player.Pause();
				Assert.True(player.Visible && player.Paused && !player.Playing);
				player.Stop();
				Assert.False(player.Visible || player.Playing || player.Paused);
			}
		}
	}
}
