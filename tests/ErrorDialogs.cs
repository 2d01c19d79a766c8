using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace AsyncDirectXTreeView.Tests
{
	/// <summary>
	/// While it lives, every ExceptionForm that opens is read and closed with its Okay button, so
	/// a test goes on past the modal dialog.
	/// </summary>
	public sealed class ErrorDialogs : IDisposable
	{
		public readonly List<string> Messages = new List<string>();
		public readonly List<string> Traces   = new List<string>();

		public ErrorDialogs()
		{
			Application.Idle += CloseOpenDialogs;
		}

		public void Dispose()
		{
			Application.Idle -= CloseOpenDialogs;
		}

		private void CloseOpenDialogs(object sender, EventArgs e)
		{
			foreach (var form in Application.OpenForms.OfType<ExceptionForm>().Where(f => f.Visible).ToList())
			{
				Messages.Add(form.Controls.Find("txtErrorMessage", true)[0].Text);
				Traces.Add(form.Controls.Find("txtStackTrace", true)[0].Text);
				((Button) form.Controls.Find("btnClose", true)[0]).PerformClick();
			}
		}
	}
}
