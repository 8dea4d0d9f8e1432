using UnityEngine;

public class SocialSaveState : MonoBehaviour
{
	public static SocialSaveState instance;
	public SocialSave socialSave;

	void Awake()
	{
		instance = this;
	}

	public void LoadSocialData() { throw new System.NotImplementedException("issue 3: SocialSaveState"); }
}
