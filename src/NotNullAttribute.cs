/*
 * Validation attribute for parameters that throws ArgumentNullException when the checked value is
 * null.
 */
using System;
using System.Globalization;
using Mobile.Finance.Aspects.Validation;

[AttributeUsage(AttributeTargets.Parameter)]
public sealed class NotNullAttribute : ValidationAttribute
{
	public NotNullAttribute()
	{
	}

	public override void Validate(string name, object value)
	{
		if (value != null)
		{
			return;
		}

		string message = string.Format(CultureInfo.InvariantCulture, StringTable.Get(-398560677), name);
		// The parameter name comes first and the formatted message second, as this constructor
		// expects.
		throw new ArgumentNullException(name, message);
	}
}
