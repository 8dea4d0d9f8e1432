/*
 * Plays a button's pressed animation by firing its ButtonPressed animator trigger.
 */
using UnityEngine;

public class StageSelectButton : MonoBehaviour 
{
	Animator animator;
	KeyPressEngine keyPressEngine;
	
	void Awake ()
	{
		animator = GetComponent<Animator>();
	}
	
	public void ButtonPressed ()
	{
		animator.SetTrigger("ButtonPressed");
	}
}
