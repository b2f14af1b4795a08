/*
 * Gives access to localized messages, captions and names, each looked up by a key from
 * StringTable. A single ResourceManager over this assembly is created lazily and cached. Lookups
 * use the culture stored by SetCulture. SettingsForm uses ConfirmMessage to confirm when an option
 * is switched on.
 */
using System.Diagnostics;
using System.Globalization;
using System.Resources;

[DebuggerNonUserCode]
internal sealed class MessageResources
{
	private static ResourceManager _resourceManager;

	private static CultureInfo _culture;

	internal MessageResources()
	{
	}

	internal static ResourceManager GetResourceManager()
	{
		if (object.ReferenceEquals(_resourceManager, null))
		{
			// Created once and cached. This class and CaptionResources each keep their own manager
			// and culture, so setting one culture leaves the other unchanged.
			ResourceManager resourceManager = new ResourceManager(StringTable.Get(-398560376), typeof(MessageResources).Assembly);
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
		// Applies to every later lookup in this class; null falls back to the current UI culture.
		_culture = culture;
	}

	internal static string ImageFolderName()
	{
		// GetString returns null when the key is found in no culture on the fallback path.
		return GetResourceManager().GetString(StringTable.Get(-398560351), _culture);
	}

	internal static string SecondText()
	{
		return GetResourceManager().GetString(StringTable.Get(-398560182), _culture);
	}

	internal static string DataFileName()
	{
		return GetResourceManager().GetString(StringTable.Get(-398560169), _culture);
	}

	internal static string ConfirmMessage()
	{
		return GetResourceManager().GetString(StringTable.Get(-398560158), _culture);
	}

	internal static string NotFoundMessage()
	{
		return GetResourceManager().GetString(StringTable.Get(-398560245), _culture);
	}

	internal static string SixthText()
	{
		return GetResourceManager().GetString(StringTable.Get(-398560213), _culture);
	}

	internal static string LoggerName()
	{
		return GetResourceManager().GetString(StringTable.Get(-398560051), _culture);
	}

	internal static string ErrorCaption()
	{
		return GetResourceManager().GetString(StringTable.Get(-398560033), _culture);
	}
}
