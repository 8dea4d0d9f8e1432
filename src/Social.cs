using UnityEngine;

public class Social : MonoBehaviour
{
	public static Social instance;

	void Awake()
	{
		instance = this;
	}

	public void Connect() { throw new System.NotImplementedException("issue 3: Social"); }
	public void CheckLicense() { throw new System.NotImplementedException("issue 3: Social"); }
	public LicenseResult GetLicenseResult() { throw new System.NotImplementedException("issue 3: Social"); }
	public SocialConnectionState GetConnectionState() { throw new System.NotImplementedException("issue 3: Social"); }
}
