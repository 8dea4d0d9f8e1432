using UnityEngine;

public class PauseEngine : MonoBehaviour
{
	public void PauseOptionAccept(PauseScreenOption option) { throw new System.NotImplementedException("issue 6: PauseEngine"); }
}
