/*
 * Wraps the Google Play connection and licence check in the game's own enums. CheckLicense's
 * callback maps the plug-in's answer to GOOD, BAD or UNKNOWN, which GetLicenseResult then reports,
 * and the plug-in's connection state is reduced to connected, connecting or disconnected.
 */
using UnityEngine;

/// <summary>
/// Sign-in and licence check through the Google Play services.
/// </summary>
public class Social : MonoBehaviour
{
	public static Social instance;
	LicenseResult licenseResult;

	void Awake()
	{
		instance = this;
	}

	public void Connect()
	{
		GooglePlayConnection.Connect();
	}

	public void CheckLicense()
	{
		LicenseServer.CheckLicense(OnLicenseAnswer);
	}

	void OnLicenseAnswer(AN_LicenseRequestResult result)
	{
		if (result == AN_LicenseRequestResult.RESULT_LICENSED)
		{
			licenseResult = LicenseResult.GOOD;
		}
		else if (result == AN_LicenseRequestResult.RESULT_NOT_LICENSED)
		{
			licenseResult = LicenseResult.BAD;
		}
		else
		{
			licenseResult = LicenseResult.UNKNOWN;
		}
	}

	// UNCHECKED until the licence server answers.
	public LicenseResult GetLicenseResult()
	{
		return licenseResult;
	}

	public SocialConnectionState GetConnectionState()
	{
		if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
		{
			return SocialConnectionState.CONNECTED;
		}
		else if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTING)
		{
			return SocialConnectionState.CONNECTING;
		}
		// Every other plug-in state, the unconfigured one included, counts as disconnected.
		return SocialConnectionState.DISCONNECTED;
	}

	public string GetPlayerId()
	{
		return GooglePlayConnection.playerId;
	}

	public string GetPlayerName()
	{
		return GooglePlayConnection.playerName;
	}
}
