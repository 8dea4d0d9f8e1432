/// <summary>
/// Loader phases in declared order, starting with NOTACTIVE as 0.
/// </summary>
public enum LoaderPhase
{
	NOTACTIVE,
	SIGNINCHECK,
	LICENSESTART,
	LICENSECHECK
}
