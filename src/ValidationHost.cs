/// <summary>
/// Holds one string, null until SetText is called, which GetText returns unchanged.
/// </summary>
public sealed class ValidationHost
{
	#region Fields

	private string _value;

	#endregion

	#region Ctor

	public ValidationHost()
	{
	}

	#endregion

	#region Methods

	public void SetText(string value)
	{
		_value = value;
	}

	public string GetText()
	{
		return _value;
	}

	#endregion
}
