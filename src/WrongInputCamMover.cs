/*
 * Pushes this object off its rest position along one axis and slides it back to zero, making a
 * short bump for a directional input. Each direction has its own named coroutine, and Bump
 * restarts the one for the given direction so that repeated presses begin again from the full
 * offset. Each coroutine also stops its opposite, so left and right, or up and down, never run
 * against each other on the same axis. The other in-plane axis is set to zero when a bump starts,
 * and z is kept.
 */
using UnityEngine;
using System.Collections;

public class WrongInputCamMover : MonoBehaviour {

	public float bumpDist;
	public float bumpRate;

	/// <summary>
	/// Any KeyDirection value other than these four starts nothing.
	/// </summary>
	public void Bump(KeyDirection directionIn)
	{
		if (directionIn == KeyDirection.LEFT)
		{
			StopCoroutine("BumpCoroutineLeft");
			StartCoroutine("BumpCoroutineLeft");
		}
		else if (directionIn == KeyDirection.RIGHT)
		{
			StopCoroutine("BumpCoroutineRight");
			StartCoroutine("BumpCoroutineRight");
		}
		else if (directionIn == KeyDirection.UP)
		{
			StopCoroutine("BumpCoroutineUp");
			StartCoroutine("BumpCoroutineUp");
		}
		else if (directionIn == KeyDirection.DOWN)
		{
			StopCoroutine("BumpCoroutineDown");
			StartCoroutine("BumpCoroutineDown");
		}
	}

	IEnumerator BumpCoroutineLeft()
	{
		StopCoroutine("BumpCoroutineRight");
		// A left bump starts at +bumpDist on x and moves back toward zero; for example, with
		// bumpDist 0.5 and bumpRate 5 it returns in about 0.1 s.
		transform.localPosition = new Vector3(bumpDist, 0f, transform.localPosition.z);
		yield return null;

		while (transform.localPosition.x > 0f)
		{
			transform.Translate(-bumpRate * Time.deltaTime, 0f, 0f);
			yield return null;
		}
		// The last step usually overshoots past zero, so x is snapped to exactly 0.
		transform.localPosition = new Vector3(0f, transform.localPosition.y, transform.localPosition.z);
		yield return null;
	}

	IEnumerator BumpCoroutineRight()
	{
		StopCoroutine("BumpCoroutineLeft");
		// Mirror of the left bump: it starts at -bumpDist and moves in the positive x direction.
		transform.localPosition = new Vector3(-bumpDist, 0f, transform.localPosition.z);
		yield return null;
		
		while (transform.localPosition.x < 0f)
		{
			transform.Translate(bumpRate * Time.deltaTime, 0f, 0f);
			yield return null;
		}
		transform.localPosition = new Vector3(0f, transform.localPosition.y, transform.localPosition.z);
		yield return null;
	}

	IEnumerator BumpCoroutineUp()
	{
		StopCoroutine("BumpCoroutineDown");
		// Setting x to 0 here ends a running horizontal bump on its next frame, because its x test
		// against zero then fails.
		transform.localPosition = new Vector3(0f, -bumpDist, transform.localPosition.z);
		yield return null;
		
		while (transform.localPosition.y < 0f)
		{
			transform.Translate(0f, bumpRate * Time.deltaTime, 0f);
			yield return null;
		}
		transform.localPosition = new Vector3(transform.localPosition.x, 0f, transform.localPosition.z);
		yield return null;
	}

	IEnumerator BumpCoroutineDown()
	{
		StopCoroutine("BumpCoroutineUp");
		// A down bump starts above rest at +bumpDist on y and moves down until y is no longer
		// positive.
		transform.localPosition = new Vector3(0f, bumpDist, transform.localPosition.z);
		yield return null;
		
		while (transform.localPosition.y > 0f)
		{
			transform.Translate(0f, -bumpRate * Time.deltaTime, 0f);
			yield return null;
		}
		// As with the other directions, the overshoot is cleared by snapping y to exactly 0.
		transform.localPosition = new Vector3(transform.localPosition.x, 0f, transform.localPosition.z);
		yield return null;
	}




}
