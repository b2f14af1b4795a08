/*
 * Supplies the manifest resource names of the VGA-sized images, each a counterpart of a name in
 * StandardImageResources with a Vga suffix. WelcomeForm takes the logo name from here when
 * Resolution.ScreenIsVGA is true.
 */
using System.Diagnostics;
using System.Globalization;
using System.Resources;

[DebuggerNonUserCode]
internal sealed class VgaImageResources
{
	private static ResourceManager _resourceManager;

	private static CultureInfo _culture;

	internal VgaImageResources()
	{
	}

	// Manifest names of the images that the build embeds from Resources.
	internal static string GetWaitName()
	{
		return "Mobile.Finance.Resources.WaitVga.png";
	}

	internal static string GetBannerName()
	{
		return "Mobile.Finance.Resources.BannerVga.png";
	}

	internal static string GetSearchName()
	{
		return "Mobile.Finance.Resources.SearchVga.png";
	}

	internal static string GetLogoName()
	{
		return "Mobile.Finance.Resources.LogoVga.png";
	}
}
