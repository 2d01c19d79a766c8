using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace AsyncDirectXTreeView.Tests
{
	/// <summary>
	/// A shown DemoForm, its controls found by name, the status texts the tree publishes, and a
	/// new folder under the temp folder that the tree reaches from its "/" node.
	/// </summary>
	public sealed class Window : IDisposable
	{
		public readonly DemoForm     Form;
		public readonly ErrorDialogs Errors   = new ErrorDialogs();
		public readonly List<string> Statuses = new List<string>();
		public readonly string       Folder   = Path.Combine(Path.GetTempPath(), "tree-" + Guid.NewGuid().ToString("N"));

		public Window()
		{
			Directory.CreateDirectory(Folder);
			Form = new DemoForm();
			Form.Show();
			Application.DoEvents();
			Explorer.OnPublishStatus += Statuses.Add;
		}

		public T Find<T>(string name) where T : Control
		{
			return (T) Form.Controls.Find(name, true)[0];
		}

		public TreeViewEx Explorer { get { return Find<TreeViewEx>("tvwExplorer"); } }
		public TreeView   Tree     { get { return Find<TreeView>("ctlTreeView"); } }
		public string     Status   { get { return Find<StatusStrip>("ctlStatusStrip").Items["staStatus"].Text; } }

		public static TreeNode Child(TreeNode parent, string text)
		{
			return parent.Nodes.Cast<TreeNode>().Single(n => n.Text == text);
		}

		/// <summary>Expands each folder from "/" down to path and returns path's node.</summary>
		public TreeNode Reach(string path)
		{
			var node = Tree.Nodes.Cast<TreeNode>().First(n => n.Text == "/");

			foreach (var name in path.Split(new[] {'/'}, StringSplitOptions.RemoveEmptyEntries))
			{
				node.Expand();
				node = Child(node, name);
			}
			return node;
		}

		public void Dispose()
		{
			Form.Dispose();
			Errors.Dispose();
			if (Directory.Exists(Folder))
				Directory.Delete(Folder, true);
		}
	}
}
