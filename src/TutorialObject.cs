/*
 * Holds white and black text objects and caches each one's TextMesh at wake, so both objects must
 * carry a TextMesh component.
 */
using UnityEngine;

[System.Serializable]
public class TutorialObject : MonoBehaviour {

	public GameObject whiteText;
	public GameObject blackText;

	public TextMesh whiteTextMesh;
	public TextMesh blackTextMesh;

	void Awake()
	{
		whiteTextMesh = whiteText.GetComponent<TextMesh>();
		blackTextMesh = blackText.GetComponent<TextMesh>();
	}

}
