using System.IO;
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
			using (var errors = new ErrorDialogs())
			using (var form = new DemoForm())
			{
				form.Show();
				Application.DoEvents();
				Assert.Equal(new string[0], errors.Messages);

				var title = typeof (DemoForm).Assembly.GetCustomAttribute<AssemblyTitleAttribute>().Title;
				Assert.Equal(title, form.Text);

				var tree   = (TreeView) form.Controls.Find("ctlTreeView", true)[0];
				var status = (StatusStrip) form.Controls.Find("ctlStatusStrip", true)[0];
				var drives = Directory.GetLogicalDrives();

				Assert.Equal(1 + drives.Length, tree.Nodes.Count);
				Assert.Equal("Desktop", tree.Nodes[0].Text);
				for (int i = 0; i < drives.Length; i++)
					Assert.Equal(drives[i], tree.Nodes[1 + i].Tag);
				foreach (TreeNode node in tree.Nodes)
					Assert.InRange(node.ImageIndex, 0, tree.ImageList.Images.Count - 1);
				Assert.Equal("Ready.", status.Items["staStatus"].Text);
				Assert.Empty(errors.Messages);
			}
		}
	}
}
