/*
 * Checks the window's buttons and layout: Show Selections swaps two panels and lists the
 * selections of that moment, Close is refused while the tree is loading, and the button strip
 * stays centred after a resize.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace AsyncDirectXTreeView.Tests
{
	public class WindowTests
	{
		[Fact]
		public void ShowSelectionsSwapsThePanelsAndListsTheSelectionsOfThatMoment()
		{
			using (var window = new Window())
			{
				var show  = window.Find<Button>("btnShow");
				var lines = window.Find<TextBox>("txtSelections");

				// The text box is filled at the click, so a path added afterwards only shows after
				// hiding and showing the panel again.
				show.PerformClick();
				Assert.False(window.Find<Panel>("pnlSelections1").Visible);
				Assert.True(window.Find<Panel>("pnlSelections2").Visible);
				Assert.Equal("Hide Selections", show.Text);
				Assert.Equal(new[] {@"C:\Windows\addins"}, lines.Lines);

				window.Explorer.Selections.Add("/added");
				Assert.Equal(new[] {@"C:\Windows\addins"}, lines.Lines);

				show.PerformClick();
				Assert.True(window.Find<Panel>("pnlSelections1").Visible);
				Assert.False(window.Find<Panel>("pnlSelections2").Visible);
				Assert.Equal("Show Selections", show.Text);

				show.PerformClick();
				Assert.Equal(new[] {@"C:\Windows\addins", "/added"}, lines.Lines);
			}
		}

		[Fact]
		public void CloseApplicationClosesTheWindowButNotWhileTheTreeIsBusy()
		{
			using (var window = new Window())
			{
				File.WriteAllText(Path.Combine(window.Folder, "a.txt"), "");
				var folder = window.Reach(window.Folder);
				bool? closedWhileBusy = null;
				// Tries to close the form from a status handler while IsAsyncBusy is true; the
				// form must stay undisposed and visible, and the later button click then disposes
				// it.
				window.Explorer.OnPublishStatus += text =>
				{
					if (closedWhileBusy == null && window.Explorer.IsAsyncBusy)
					{
						window.Form.Close();
						closedWhileBusy = window.Form.IsDisposed || !window.Form.Visible;
					}
				};

				folder.Expand();

				Assert.False(closedWhileBusy);

				window.Find<Button>("btnClose").PerformClick();
				Assert.True(window.Form.IsDisposed);
			}
		}

		[Fact]
		public void ResizingKeepsTheButtonStripCentred()
		{
			using (var window = new Window())
			{
				var strip = window.Find<Panel>("pnlButtons");

				window.Form.Width = 500;
				// Lets the layout run before reading positions; the width is read back rather than
				// assumed 500, so for a 300 px strip on a 500 px form Left must be (500 - 300) / 2
				// = 100.
				Application.DoEvents();

				Assert.Equal((window.Form.Width - strip.Width) / 2, strip.Left);
			}
		}
	}
}
