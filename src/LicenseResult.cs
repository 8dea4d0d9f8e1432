/// <summary>
/// License check results; UNCHECKED is 0, the default before any check runs.
/// </summary>
public enum LicenseResult
{
	UNCHECKED,
	GOOD,
	BAD,
	UNKNOWN
}
