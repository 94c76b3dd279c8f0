#region Using directives

using System.Reflection;

#endregion

#region Assembly Attributes

[assembly: AssemblyVersion("1.0.0.0")]

#endregion
