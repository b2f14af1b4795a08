/*
 * Serializes an ItemCollection to a binary file and reads it back. The file holds a header
 * (version string, timestamp ticks, query interval, roaming flag), then a record count, then each
 * Settings record with its key/value pairs. BinaryReader has no field markers, so LoadSnapshot
 * must read fields in exactly the order and types SaveSnapshot writes them, and any layout change
 * must be made in both.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Mobile.Finance.Aspects.Validation;

public sealed class CacheFile
{
	/// <summary>
	/// Private constructor, so the class is used only through its static methods.
	/// </summary>
	private CacheFile()
	{
	}

	[ParameterValidation]
	public static ItemCollection LoadSnapshot(string filePath)
	{
		// If the file ends early, BinaryReader throws EndOfStreamException and no partly filled
		// collection is returned.
		ItemCollection result = new ItemCollection();
		using (FileStream fileStream = File.Open(filePath, FileMode.Open, FileAccess.Read))
		{
			using (BinaryReader br = new BinaryReader(fileStream, Encoding.UTF8))
			{
				// The version string is read and discarded, so every file is parsed with the
				// current layout.
				br.ReadString();
				long ticks = br.ReadInt64();
				result.SetTimestamp(new DateTime(ticks));
				result.SetQueryInterval(br.ReadInt32());
				result.SetUseWhileRoaming(br.ReadBoolean());
				int count = br.ReadInt32();
				for (int i = 0; i < count; i++)
				{
					Settings settings = new Settings();
					settings.SetLabel(br.ReadString());
					settings.SetCode(br.ReadString());
					settings.SetRate(br.ReadDouble());
					settings.SetLimit(br.ReadDouble());
					settings.SetMargin(br.ReadDouble());
					settings.SetFee(br.ReadDouble());
					settings.SetTax(br.ReadDouble());
					settings.SetRatio(br.ReadDouble());
					settings.SetRetries(br.ReadInt32());
					int entryCount = br.ReadInt32();
					for (int j = 0; j < entryCount; j++)
					{
						string key = br.ReadString();
						string value = br.ReadString();
						settings.GetEntries().Add(key, value);
					}
					result.Add(settings);
				}
			}
		}
		return result;
	}

	[ParameterValidation]
	public static void SaveSnapshot(string filePath, ItemCollection items)
	{
		using (FileStream fileStream = File.Open(filePath, FileMode.OpenOrCreate, FileAccess.Write))
		{
			using (BinaryWriter bw = new BinaryWriter(fileStream, Encoding.UTF8))
			{
				bw.Write(LabelTexts.GetVersion().ToString(2));
				DateTime timestamp = items.GetTimestamp();
				bw.Write(timestamp.Ticks);
				bw.Write(items.GetQueryInterval());
				bw.Write(items.GetUseWhileRoaming());
				bw.Write(items.Count);
				for (int i = 0; i < items.Count; i++)
				{
					Settings settings = items.GetItem(i);
					bw.Write(settings.GetLabel());
					bw.Write(settings.GetCode());
					bw.Write(settings.GetRate());
					bw.Write(settings.GetLimit());
					bw.Write(settings.GetMargin());
					bw.Write(settings.GetFee());
					bw.Write(settings.GetTax());
					bw.Write(settings.GetRatio());
					bw.Write(settings.GetRetries());
					IDictionary<string, string> entries = settings.GetEntries();
					// The pair count goes before the pairs so LoadSnapshot knows how many
					// key/value strings to read.
					bw.Write(entries.Count);
					foreach (string key in entries.Keys)
					{
						bw.Write(key);
						bw.Write(entries[key]);
					}
				}
			}
		}
	}
}
