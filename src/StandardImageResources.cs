using System.Diagnostics;
using System.Globalization;
using System.Resources;

/// <summary>
/// Resource accessor with an empty constructor and no per-instance state.
/// </summary>
[DebuggerNonUserCode]
internal sealed class StandardImageResources
{
	private static ResourceManager _resourceManager;

	private static CultureInfo _culture;

	internal StandardImageResources()
	{
	}

	// Manifest names of the images that the build embeds from Resources.
	internal static string WaitImageName()
	{
		return "Mobile.Finance.Resources.Wait.png";
	}

	internal static string ct()
	{
		return "Mobile.Finance.Resources.Banner.png";
	}

	internal static string cs()
	{
		return "Mobile.Finance.Resources.Search.png";
	}

	internal static string GetLogoName()
	{
		return "Mobile.Finance.Resources.Logo.png";
	}
}
