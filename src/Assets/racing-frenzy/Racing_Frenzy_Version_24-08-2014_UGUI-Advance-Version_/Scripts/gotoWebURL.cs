/*
 * Opens destinationURL through Application.OpenURL when clicked.
 */
using UnityEngine;

public class gotoWebURL : MonoBehaviour {
	public string destinationURL;

	void OnClick () {
		Application.OpenURL (destinationURL);
	}
}
