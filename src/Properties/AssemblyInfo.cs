using System.Reflection;

[assembly: AssemblyTitle("AsyncDirectXTreeView")]
[assembly: AssemblyDescription("A checkbox tree of the desktop and the logical drives that loads each folder on its first expand.")]
[assembly: AssemblyCompany("")]
[assembly: AssemblyProduct("AsyncDirectXTreeView")]
[assembly: AssemblyCopyright("")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyVersion("1.0.0.0")]
