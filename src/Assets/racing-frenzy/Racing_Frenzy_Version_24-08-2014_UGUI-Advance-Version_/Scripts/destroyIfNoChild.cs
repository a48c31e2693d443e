/*
 * Each Update counts its transform's children and destroys its own GameObject on the first frame
 * it has none.
 */
using UnityEngine;

public class destroyIfNoChild : MonoBehaviour
{
	void Start ()
	{
		
	}
	
	void Update ()
	{
		bool hasChildren = HasChildren(gameObject.transform);
		
		if(!hasChildren)
		{
			Destroy(gameObject);
		}
	}
	
	public bool HasChildren(Transform pTransform)
	{
		int res=0;
		foreach (Transform child in pTransform)
		{
			res++;
		}
		if (res>0) return true; 
		return false;
	}
}
