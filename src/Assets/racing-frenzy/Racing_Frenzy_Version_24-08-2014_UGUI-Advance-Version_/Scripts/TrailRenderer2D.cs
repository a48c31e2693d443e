/*
 * A component whose Start and Update are both empty, so it has no behaviour.
 */
using UnityEngine;

public class TrailRenderer2D : MonoBehaviour
{
	void Start ()
	{
		
	}
	
	void Update ()
	{
		
	}
}
