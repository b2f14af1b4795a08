/*
 * Gives access to localized request-template strings. A single ResourceManager, whose base name
 * comes from StringTable, is created on first use and kept. Each lookup uses the culture stored by
 * SetCulture.
 */
using System.Diagnostics;
using System.Globalization;
using System.Resources;

[DebuggerNonUserCode]
internal sealed class CaptionResources
{
	private static ResourceManager _resourceManager;

	private static CultureInfo _culture;

	internal CaptionResources()
	{
	}

	internal static ResourceManager GetResourceManager()
	{
		if (object.ReferenceEquals(_resourceManager, null))
		{
			// Built only on the first call; later calls reuse it, so the base name and assembly
			// are fixed from then on.
			ResourceManager resourceManager = new ResourceManager(StringTable.Get(-398560022), typeof(CaptionResources).Assembly);
			_resourceManager = resourceManager;
		}

		return _resourceManager;
	}

	internal static CultureInfo GetCulture()
	{
		return _culture;
	}

	internal static void SetCulture(CultureInfo culture)
	{
		_culture = culture;
	}

	internal static string QuotesRequestTemplate()
	{
		// While _culture is still null, GetString uses the thread's current UI culture.
		return GetResourceManager().GetString(StringTable.Get(-398560098), _culture);
	}

	internal static string SymbolsRequestTemplate()
	{
		return GetResourceManager().GetString(StringTable.Get(-398560082), _culture);
	}
}
