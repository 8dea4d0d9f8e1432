/*
 * Serializable save data whose single flag defaults to trying a login.
 */
using System.Xml.Serialization;
using UnityEngine;

[System.Serializable]
public class SocialSave
{	
	public bool tryLogIn;

	public SocialSave ()
	{
		tryLogIn = true;
	}
}
