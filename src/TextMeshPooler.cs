/*
 * Keeps a pool of inactive prefab copies under this object, created at Awake, and hands out the
 * first inactive one. When all copies are in use, it grows the pool if willGrow is set and
 * otherwise returns null. Callers activate what they receive and deactivate it to return it.
 */
using UnityEngine;
using System.Collections.Generic;

public class TextMeshPooler : MonoBehaviour
{
	public GameObject pooledObject;
	public List<GameObject> pooledObjects;
	/// <summary>
	/// GetPooledTextMesh reads entry i here for object i in pooledObjects, so additions to the two
	/// lists must pair up.
	/// </summary>
	public List<TextMesh> pooledTextMeshs;
	public int pooledAmount = 3;
	public bool willGrow = true;
	
	void Awake ()
	{
		pooledObjects = new List<GameObject>();
		
		for(int i=0; i<pooledAmount; i++)
		{
			GameObject obj = (GameObject) Instantiate(pooledObject);
			obj.transform.parent = gameObject.transform;
			obj.transform.localPosition = Vector3.zero;
			obj.SetActive(false);
			
			pooledObjects.Add(obj);
			pooledTextMeshs.Add(obj.GetComponent<TextMesh>());
		}
	}
	
	public GameObject GetPooledObject () 
	{
		for (int i=0; i< pooledObjects.Count; i++)
		{
			// activeInHierarchy also counts every object as busy while this pool's own object is
			// inactive.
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
		
		// With growth off and every object active, callers get null.
		return null;
	}
	
	public TextMesh GetPooledTextMesh () 
	{
		for (int i=0; i< pooledObjects.Count; i++)
		{
			if (!pooledObjects[i].activeInHierarchy)
				return pooledTextMeshs[i];
		}
 
        if (willGrow) 
		{
			GameObject obj = (GameObject) Instantiate(pooledObject);
			obj.transform.parent = gameObject.transform;
			obj.transform.localPosition = Vector3.zero;
			pooledObjects.Add(obj);
			
			TextMesh textMesh = obj.GetComponent<TextMesh>();
			
			pooledTextMeshs.Add(textMesh);
			
			return textMesh;
		}
		
		return null;
	}
}
