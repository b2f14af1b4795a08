/*
 * Supplies the manifest resource names of the standard-resolution images. WelcomeForm takes the
 * logo name from here when the screen is not VGA and loads it with AlphaImage.CreateFromResource,
 * so each name must match an embedded image.
 */
using System.Diagnostics;
using System.Globalization;
using System.Resources;

[DebuggerNonUserCode]
internal sealed class StandardImageResources
{
	private static ResourceManager _resourceManager;

	private static CultureInfo _culture;

	internal StandardImageResources()
	{
	}

	// Manifest names of the images that the build embeds from Resources.
	internal static string GetWaitName()
	{
		return "Mobile.Finance.Resources.Wait.png";
	}

	internal static string GetBannerName()
	{
		return "Mobile.Finance.Resources.Banner.png";
	}

	internal static string GetSearchName()
	{
		return "Mobile.Finance.Resources.Search.png";
	}

	internal static string GetLogoName()
	{
		return "Mobile.Finance.Resources.Logo.png";
	}
}
