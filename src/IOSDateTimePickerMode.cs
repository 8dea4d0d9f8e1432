/// <summary>
/// Picker modes numbered from 1, so the default value 0 names no member.
/// </summary>
public enum IOSDateTimePickerMode : int 
{
	Time            = 1,
	Date            = 2,	
	DateAndTime     = 3,
	CountdownTimer	= 4
} 
