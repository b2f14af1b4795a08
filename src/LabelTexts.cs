using System.Reflection;

public sealed class LabelTexts
{
	#region Fields

	private static Assembly _assembly;

	#endregion

	#region Ctor

	/// <summary>
	/// Private constructor: callers use only its static members, such as GetTitle.
	/// </summary>
	private LabelTexts()
	{
	}

	#endregion
}
