using UnityEngine;

public class testpath : MonoBehaviour {

	// Use this for initialization
	void Start () {
		

		// Moves along the iTweenPath named testPath over 100 seconds.
		iTween.MoveTo(gameObject, iTween.Hash("path",iTweenPath.GetPath("testPath"),"time",100));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
