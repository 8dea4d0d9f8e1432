/*
 * Each frame, moves this object to the top-right corner of textMatch's rendered bounds plus
 * offset, keeping its own z.
 */
using UnityEngine;

public class HzPosition : MonoBehaviour 
{
	public TextMesh textMatch;
	public Bounds textBounds;
	public Vector3 offset;

	void Update ()
	{
		MatchPos();
	}

	void GetBounds ()
	{
		textBounds = textMatch.renderer.bounds;
	}

	void SetPos ()
	{
		gameObject.transform.position = new Vector3(textBounds.max.x + offset.x, textBounds.max.y + offset.y, gameObject.transform.position.z);
	}

	public void MatchPos ()
	{
		GetBounds ();
		SetPos ();
	}
}
