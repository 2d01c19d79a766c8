/*
 * Checks the window's first state: the title taken from the assembly's title attribute, a Desktop
 * node followed by one node per logical drive in the same order, a "/" node tagged "/", and a
 * Ready status with no error dialog.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace AsyncDirectXTreeView.Tests
{
	public class StartTests
	{
		[Fact]
		public void TheWindowOpensWithTheDesktopAndEachDriveReady()
		{
			using (var window = new Window())
			{
				var title  = typeof (DemoForm).Assembly.GetCustomAttribute<AssemblyTitleAttribute>().Title;
				var nodes  = window.Tree.Nodes;
				var drives = Directory.GetLogicalDrives();

				Assert.Equal(title, window.Form.Text);
				Assert.Equal(1 + drives.Length, nodes.Count);
				Assert.Equal("Desktop", nodes[0].Text);
				for (int i = 0; i < drives.Length; i++)
					Assert.Equal(drives[i], nodes[1 + i].Tag);
				Assert.Contains(nodes.Cast<TreeNode>(), n => n.Text == "/" && (string) n.Tag == "/");
				// Every root's ImageIndex must point into the tree's image list.
				foreach (TreeNode node in nodes)
					Assert.InRange(node.ImageIndex, 0, window.Tree.ImageList.Images.Count - 1);
				Assert.Equal("Ready.", window.Status);
				Assert.Empty(window.Errors.Messages);
			}
		}
	}
}
