using System;
using System.Reflection;

public sealed class LabelTexts
{
	#region Fields

	private static Assembly _assembly;

	#endregion

	#region Ctor

	private LabelTexts()
	{
	}

	#endregion

	#region Methods

	public static string GetTitle()
	{
		return GetAttribute<AssemblyTitleAttribute>()?.Title ?? string.Empty;
	}

	public static Version GetVersion()
	{
		// The version comes from the assembly name, not from an attribute, so it has no empty
		// fallback.
		return GetAssembly().GetName().Version;
	}

	public static string GetCompany()
	{
		return GetAttribute<AssemblyCompanyAttribute>()?.Company ?? string.Empty;
	}

	public static string GetCopyright()
	{
		return GetAttribute<AssemblyCopyrightAttribute>()?.Copyright ?? string.Empty;
	}

	private static Assembly GetAssembly()
	{
		// The program's own assembly, read once.
		if (_assembly == null)
		{
			_assembly = typeof(LabelTexts).Assembly;
		}

		return _assembly;
	}

	private static T GetAttribute<T>() where T : Attribute
	{
		// Returns null when the attribute is absent; the public getters turn that into an empty
		// string.
		return (T)Attribute.GetCustomAttribute(GetAssembly(), typeof(T));
	}

	#endregion
}
