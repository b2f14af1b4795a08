/*
 * Validation attribute for parameters that rejects null or empty strings with an ArgumentException
 * naming the parameter.
 */
using System;
using System.Globalization;
using Mobile.Finance.Aspects.Validation;

[AttributeUsage(AttributeTargets.Parameter)]
public sealed class NotEmptyAttribute : ValidationAttribute
{
	public NotEmptyAttribute()
	{
	}

	public override void Validate(string name, object value)
	{
		// A non-string value makes this cast throw InvalidCastException.
		if (!string.IsNullOrEmpty((string)value))
		{
			return;
		}

		string message = string.Format(CultureInfo.InvariantCulture, StringTable.Get(-398560066), name);
		throw new ArgumentException(message, name);
	}
}
