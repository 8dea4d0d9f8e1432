/*
 * Each frame polls Social.instance for its connection state and writes a matching label to
 * statusText: ACHIEVEMENTS when connected, OFFLINE, CONNECTING, and ERROR for any other value.
 */
using UnityEngine;

public class AchievementStatus : MonoBehaviour {

	public TextMesh statusText;
	
	// Update is called once per frame
	void Update () {

		if ( Social.instance.GetConnectionState ( ) == SocialConnectionState.CONNECTED )
		{

			statusText.text = "ACHIEVEMENTS";

		}
		else if ( Social.instance.GetConnectionState ( ) == SocialConnectionState.DISCONNECTED )
		{

			statusText.text = "OFFLINE";

		}
		else if ( Social.instance.GetConnectionState ( ) == SocialConnectionState.CONNECTING )
		{

			statusText.text = "CONNECTING";

		}
		else
		{

			statusText.text = "ERROR";

		}

	}

}
