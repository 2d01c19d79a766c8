/*
 * Exercises lazy loading, check propagation, error reporting and the busy overlay through a shown
 * window. Each test reaches a fresh temp folder from the "/" node with Window.Reach, then expands
 * or checks nodes and reads the nodes, the Selections set, the published status texts and the
 * error dialogs that Window captures and closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace AsyncDirectXTreeView.Tests
{
	public class TreeTests
	{
		[Fact]
		public void ExpandingAFolderListsItsSubfoldersThenItsFilesOnce()
		{
			using (var window = new Window())
			{
				// A folder with a file, an empty folder, and two files written out of name order,
				// so the checks sort before comparing.
				Directory.CreateDirectory(Path.Combine(window.Folder, "full"));
				File.WriteAllText(Path.Combine(window.Folder, "full", "inner.txt"), "");
				Directory.CreateDirectory(Path.Combine(window.Folder, "empty"));
				File.WriteAllText(Path.Combine(window.Folder, "b.log"), "");
				File.WriteAllText(Path.Combine(window.Folder, "a.txt"), "");
				var folder  = window.Reach(window.Folder);
				var buttons = new List<bool>();
				// Records at each published status whether either button is enabled; every publish
				// but the last happens while loading.
				window.Explorer.OnPublishStatus += text => buttons.Add(window.Find<Button>("btnShow").Enabled || window.Find<Button>("btnClose").Enabled);
				// Added before the first expand, so the a.txt node should come in already checked.
				window.Explorer.Selections.Add(Path.Combine(window.Folder, "a.txt"));
				// Drops the statuses published while Reach expanded the ancestors.
				window.Statuses.Clear();

				folder.Expand();

				var names = folder.Nodes.Cast<TreeNode>().Select(n => n.Text).ToList();
				// Subfolders fill the first two places and files follow; order inside each group
				// is not fixed, hence the sorting.
				Assert.Equal(new[] {"empty", "full"}, names.Take(2).OrderBy(n => n));
				Assert.Equal(new[] {"a.txt", "b.log"}, names.Skip(2).OrderBy(n => n));
				var full = Window.Child(folder, "full");
				// A folder with contents gets one "-" placeholder child so it can be expanded,
				// while an empty folder gets none.
				Assert.Equal("-", full.Nodes[0].Text);
				Assert.Empty(Window.Child(folder, "empty").Nodes);
				Assert.NotEqual(full.ImageIndex, full.SelectedImageIndex);
				foreach (TreeNode node in folder.Nodes)
					Assert.InRange(node.ImageIndex, 0, window.Tree.ImageList.Images.Count - 1);
				Assert.True(Window.Child(folder, "a.txt").Checked);
				Assert.False(Window.Child(folder, "b.log").Checked);
				Assert.StartsWith("Enumerating \"", window.Statuses.First());
				Assert.Contains("Adding \"a.txt\"...", window.Statuses);
				Assert.Equal("Ready.", window.Statuses.Last());
				Assert.DoesNotContain(true, buttons.Take(buttons.Count - 1));
				Assert.True(window.Find<Button>("btnShow").Enabled && window.Find<Button>("btnClose").Enabled);

				// A second expand loads nothing: no status is published and the four nodes stay.
				folder.Collapse();
				window.Statuses.Clear();
				folder.Expand();
				Assert.Empty(window.Statuses);
				Assert.Equal(4, folder.Nodes.Count);

				// Checking a folder before its first expand makes the children loaded later come
				// in checked.
				full.Checked = true;
				full.Expand();
				Assert.True(Window.Child(full, "inner.txt").Checked);
				Assert.Empty(window.Errors.Messages);
			}
		}

		[Fact]
		public void CheckingAndUncheckingKeepTheSelections()
		{
			using (var window = new Window())
			{
				File.WriteAllText(Path.Combine(window.Folder, "a.txt"), "");
				File.WriteAllText(Path.Combine(window.Folder, "b.txt"), "");
				var folder     = window.Reach(window.Folder);
				folder.Expand();
				var a          = Window.Child(folder, "a.txt");
				var selections = window.Explorer.Selections;
				var aPath      = Path.Combine(window.Folder, "a.txt");
				var bPath      = Path.Combine(window.Folder, "b.txt");

				folder.Checked = true;
				Assert.True(a.Checked && Window.Child(folder, "b.txt").Checked);
				// Checking the folder checks both files, and the set holds the two file paths
				// beside the entry present from the start; ordinal order puts "/" (0x2F) before
				// "C" (0x43).
				Assert.Equal(new[] {aPath, bPath, @"C:\Windows\addins"}, selections.OrderBy(p => p, StringComparer.Ordinal));

				// After unchecking a.txt the set holds the folder's path and b.txt's path;
				// checking it again restores the two file paths.
				a.Checked = false;
				Assert.Equal(new[] {window.Folder, bPath, @"C:\Windows\addins"}, selections.OrderBy(p => p, StringComparer.Ordinal));

				a.Checked = true;
				Assert.Equal(new[] {aPath, bPath, @"C:\Windows\addins"}, selections.OrderBy(p => p, StringComparer.Ordinal));
				Assert.Equal("Ready.", window.Status);

				var root = window.Reach("/");
				root.Checked = true;
				Assert.DoesNotContain("/", selections);
				// For a folder like "/tmp/tree-…", Split gives "", "tmp", …, so index 1 is the top
				// folder under "/"; unchecking it adds "/" itself and never an empty path.
				Window.Child(root, window.Folder.Split('/')[1]).Checked = false;
				Assert.Contains("/", selections);
				Assert.DoesNotContain("", selections);
			}
		}

		[Fact]
		public void AFailingEnumerationIsReportedAndTheTreeIsReadyAgain()
		{
			using (var window = new Window())
			{
				var gonePath = Path.Combine(window.Folder, "gone");
				// The inner folder makes the node expandable; deleting the folder after reaching
				// it makes its first expand fail.
				Directory.CreateDirectory(Path.Combine(gonePath, "inner"));
				var gone = window.Reach(gonePath);
				Directory.Delete(gonePath, true);

				gone.Expand();

				// Exactly one dialog, naming the path and with EnumerateDirectory in its trace, is
				// shown and closed, and the tree ends ready and not busy.
				Assert.Single(window.Errors.Messages);
				Assert.Contains(gonePath, window.Errors.Messages[0]);
				Assert.Contains("EnumerateDirectory", window.Errors.Traces[0]);
				Assert.Empty(Application.OpenForms.OfType<ExceptionForm>());
				Assert.Equal("Ready.", window.Status);
				Assert.False(window.Explorer.IsAsyncBusy);
			}
		}

		[Fact]
		public void WhileBusyTheTreeIsCoveredByAGreyedCopyAndTheIndicatorPlays()
		{
			using (var window = new Window())
			{
				File.WriteAllText(Path.Combine(window.Folder, "a.txt"), "");
				var folder   = window.Reach(window.Folder);
				var snapshot = window.Find<PictureBox>("ctlSnapShot");
				var player   = window.Find<AviPlayerEx>("ctlAviPlayer");
				Bitmap copy  = null;
				bool playing = false;
				// Captures the overlay image and player state at the first publish while the
				// overlay is up.
				window.Explorer.OnPublishStatus += text =>
				{
					if (copy == null && snapshot.Visible)
					{
						copy    = new Bitmap(snapshot.BackgroundImage);
						playing = player.Visible && player.Playing;
					}
				};

				folder.Expand();

				Assert.True(playing);
				// The copy is two pixels narrower than the tree.
				Assert.Equal(window.Tree.Width - 2, copy.Width);
				var reds = Enumerable.Range(0, copy.Width).SelectMany(x => Enumerable.Range(0, copy.Height).Select(y => (int) copy.GetPixel(x, y).R)).ToList();
				// The smallest red value over all pixels must lie in 100..200, so no pixel of the
				// copy is darker than that.
				Assert.InRange(reds.Min(), 100, 200);
				Assert.False(snapshot.Visible);
				Assert.False(player.Visible || player.Playing);
			}
		}
	}
}
