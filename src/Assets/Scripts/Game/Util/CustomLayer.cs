using UnityEngine;

public class CustomLayer : MonoBehaviour {
	public string LayerName;
	public int LayerNumber;
	// Use this for initialization
	void Start () {
		// Applied once at Start; later changes to these fields are not picked up.
		this.gameObject.renderer.sortingLayerName = this.LayerName;
		this.gameObject.renderer.sortingOrder = this.LayerNumber;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
