/*
 * Gender codes where 0 means Unknown, 1 Male and 2 Female.
 */
using UnityEngine;

public enum GoogleGender : int 
{
	Unknown   = 0,
	Male      = 1,
	Female    = 2
}
