using System.Diagnostics;
using System.Globalization;
using System.Resources;

/// <summary>
/// Resource accessor with an empty constructor and no per-instance state.
/// </summary>
[DebuggerNonUserCode]
internal sealed class VgaImageResources
{
	private static ResourceManager _resourceManager;

	private static CultureInfo _culture;

	internal VgaImageResources()
	{
	}
}
