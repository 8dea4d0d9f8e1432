/*
 * Keeps inactive copies of pooledObject under this object and hands out one that is not active, so
 * copies are reused.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectPooler : MonoBehaviour
{
	public GameObject pooledObject;
	public List<GameObject> pooledObjects;
	public int pooledAmount = 3;
	public bool willGrow = true;

	void Awake ()
	{
		pooledObjects = new List<GameObject>();
		GrowPool(pooledAmount);
	}

	public void GrowPool (int amount)
	{
		for(int i=0; i<amount; i++)
		{
			GameObject obj = (GameObject) Instantiate(pooledObject);
			obj.transform.parent = gameObject.transform;
			obj.transform.localPosition = Vector3.zero;
			obj.SetActive(false);
			pooledObjects.Add(obj);
		}
	}

	public GameObject GetPooledObject ()
	{
		for (int i=0; i< pooledObjects.Count; i++)
		{
			// The copy is returned still inactive, so it stays free until the caller activates it.
			if (!pooledObjects[i].activeInHierarchy)
				return pooledObjects[i];
		}
		if (willGrow)
		{
			GameObject obj = (GameObject) Instantiate(pooledObject);
			obj.transform.parent = gameObject.transform;
			pooledObjects.Add(obj);
			return obj;
		}
		// With willGrow off and every copy active, callers get null.
		return null;
	}
}
