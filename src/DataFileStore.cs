using System;
using System.IO;
using Mobile.Finance;
using Mobile.Finance.Aspects.Validation;

/// <summary>
/// Keeps the list in the data file beside the program.
/// </summary>
public sealed class DataFileStore
{
	private DataFileStore()
	{
	}

	[ParameterValidation]
	public static ItemCollection Load()
	{
		string filePath = PathHelper.GetResourcePath();
		// Before the first save there is no file, and so no entries.
		if (!File.Exists(filePath))
		{
			return new ItemCollection();
		}

		return CacheFile.LoadSnapshot(filePath);
	}

	[ParameterValidation]
	public static void Save(ItemCollection items)
	{
		CacheFile.SaveSnapshot(PathHelper.GetResourcePath(), items);
	}

	/// <summary>
	/// Gives each stored entry the service's current figures, keeps its label and entries, and
	/// saves the list. A WebException goes to the caller, and the figures stay as they were.
	/// </summary>
	[ParameterValidation]
	public static void MergeAndSave(ItemCollection items)
	{
		foreach (Settings quote in QuoteService.GetQuotes(items.GetNames()))
		{
			Settings stored = items.GetItemByName(quote.GetCode());
			stored.SetRate(quote.GetRate());
			stored.SetLimit(quote.GetLimit());
			stored.SetMargin(quote.GetMargin());
			stored.SetFee(quote.GetFee());
			stored.SetTax(quote.GetTax());
			stored.SetRatio(quote.GetRatio());
			stored.SetRetries(quote.GetRetries());
		}

		items.SetTimestamp(DateTime.Now);
		Save(items);
	}
}
