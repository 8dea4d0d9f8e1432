using UnityEngine;

public class Achievements : MonoBehaviour
{
	public static Achievements instance;

	void Awake()
	{
		instance = this;
	}

	public void UnlockAchievement(Difficulty difficulty) { throw new System.NotImplementedException("issue 6: Achievements"); }
}
