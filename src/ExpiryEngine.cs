/*
 * On start, when enabled, shows a configured object if the local clock is past midnight of a set
 * calendar date.
 */
using UnityEngine;

public class ExpiryEngine : MonoBehaviour
{
	public bool expiryActive;
    public int expiryYear;
    public int expiryMonth;
    public int expiryDay;
    public GameObject expiryObject;

	private void Start()
	{
		if(this.expiryActive)
		{
			System.DateTime realTime = System.DateTime.Now;
			System.DateTime expiryTime = new System.DateTime(expiryYear, expiryMonth, expiryDay);

			if(realTime > expiryTime)
				expiryObject.SetActive(true);
		}
	}
}
