using System.Globalization;

/// <summary>
/// The program's own strings stand behind numbers; each number is returned as its own opaque key.
/// </summary>
public static class StringLookup
{
	public static string Get(int id)
	{
		return id.ToString(CultureInfo.InvariantCulture);
	}
}
