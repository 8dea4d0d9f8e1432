/// <summary>
/// Dialog outcomes coded 0 to 4, covering yes, no, rated, remind and declined.
/// </summary>
public enum IOSDialogResult : int 
{
	YES			= 0,
	NO 			= 1,	
	RATED     	= 2,
	REMIND		= 3,
	DECLINED 	= 4
}
