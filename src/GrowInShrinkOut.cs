using UnityEngine;
using System.Collections;

/// <summary>
/// Grows the object in from nothing to its full scale, or shrinks it out and then hides it; one
/// grow or shrink runs at a time.
/// </summary>
public class GrowInShrinkOut : MonoBehaviour {

	public float growRate;
	public float shrinkRate;
	public float slideRate;
	Vector3 fullScale;
	float startY;
	Coroutine scaling;
	Coroutine sliding;

	void Awake(){
		fullScale = transform.localScale;
		startY = transform.localPosition.y;
	}

	public void GrowIn(){
		gameObject.SetActive(true);
		Stop(scaling);
		Stop(sliding);
		scaling = StartCoroutine(Grow());
	}

	public void ShrinkOut(){
		Stop(scaling);
		scaling = StartCoroutine(Shrink());
	}

	public void SlideDown(){
		Stop(sliding);
		sliding = StartCoroutine(Slide());
	}

	void Stop(Coroutine routine){
		if (routine != null){
			StopCoroutine(routine);
		}
	}

	public void ResetYPosition(){
		Vector3 position = transform.localPosition;
		position.y = startY;
		transform.localPosition = position;
	}

	IEnumerator Grow(){
		float size = 0f;
		while(size < 1f){
			transform.localScale = fullScale * size;
			size += growRate * Time.deltaTime;
			yield return null;
		}
		transform.localScale = fullScale;
	}

	IEnumerator Shrink(){
		float size = 1f;
		while(size > 0f){
			transform.localScale = fullScale * size;
			size -= shrinkRate * Time.deltaTime;
			yield return null;
		}
		transform.localScale = Vector3.zero;
		gameObject.SetActive(false);
	}

	// Moves down while the shrink runs; hiding the object or growing it back in ends it.
	IEnumerator Slide(){
		while(true){
			transform.Translate(0f, -slideRate * Time.deltaTime, 0f);
			yield return null;
		}
	}
}
