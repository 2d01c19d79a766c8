/*
 * Starts the application with DemoForm and offers shared helpers: properties that read the title,
 * company and other attributes of the running assembly, and message boxes captioned with the
 * assembly title. Exceptions go to a modal ExceptionForm instead of a message box.
 */
using System;
using System.Reflection;
using System.Windows.Forms;


namespace AsyncDirectXTreeView
{
	internal static class Program
	{
		#region Main

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		private static void Main()
		{
			// Visual styles and text rendering must be set before the first window is created,
			// which Run does next.
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			Application.Run(new DemoForm());
		}

		#endregion

		#region Assembly property methods

		// access properties -----------------------------
		private static Assembly moAssembly = Assembly.GetExecutingAssembly();

		public static string AssemblyCompany
		{
			get
			{
				// Each attribute property expects its attribute to be declared on the assembly;
				// with none, the returned array is empty and [0] throws IndexOutOfRangeException.
				var attributes = moAssembly.GetCustomAttributes(typeof (AssemblyCompanyAttribute), false);

				return ((AssemblyCompanyAttribute) attributes[0]).Company;
			}
		}

		public static string AssemblyCopyright
		{
			get
			{
				var attributes = moAssembly.GetCustomAttributes(typeof (AssemblyCopyrightAttribute), false);

				return ((AssemblyCopyrightAttribute) attributes[0]).Copyright;
			}
		}

		public static string AssemblyDescription
		{
			get
			{
				var attributes = moAssembly.GetCustomAttributes(typeof (AssemblyDescriptionAttribute), false);

				return ((AssemblyDescriptionAttribute) attributes[0]).Description;
			}
		}

		public static string AssemblyProduct
		{
			get
			{
				var attributes = moAssembly.GetCustomAttributes(typeof (AssemblyProductAttribute), false);

				return ((AssemblyProductAttribute) attributes[0]).Product;
			}
		}

		public static string AssemblyTitle
		{
			get
			{
				var attributes = moAssembly.GetCustomAttributes(typeof (AssemblyTitleAttribute), false);

				return ((AssemblyTitleAttribute) attributes[0]).Title;
			}
		}

		public static string AssemblyTrademark
		{
			get
			{
				var attributes = moAssembly.GetCustomAttributes(typeof (AssemblyTrademarkAttribute), false);

				return ((AssemblyTrademarkAttribute) attributes[0]).Trademark;
			}
		}

		public static string AssemblyVersion
		{
			// Prefixes the four-part assembly version with "v".
			get { return "v" + moAssembly.GetName().Version; }
		}

		#endregion

		#region Global message boxes

		public static void ShowMessage(Exception exception)
		{
			// The using block disposes the form once the modal dialog closes.
			using (var form = new ExceptionForm(exception))
			{
				form.ShowDialog();
			}
		}

		// display messages ------------------------------
		public static void ShowMessage(string text)
		{
			// Every text overload funnels to the four-argument one, which defaults to the Asterisk
			// icon and the first button.
			ShowMessage(text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
		}

		public static DialogResult ShowMessage(string text, MessageBoxButtons buttons)
		{
			return ShowMessage(text, buttons, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
		}

		public static DialogResult ShowMessage(string text, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			return ShowMessage(text, buttons, icon, MessageBoxDefaultButton.Button1);
		}

		public static DialogResult ShowMessage(string text, MessageBoxButtons buttons, MessageBoxIcon icon,
											   MessageBoxDefaultButton button)
		{
			// The caption comes from AssemblyTitle, so this call carries the same attribute
			// requirement.
			return MessageBox.Show(text, AssemblyTitle, buttons, icon, button);
		}

		#endregion
	}
}
