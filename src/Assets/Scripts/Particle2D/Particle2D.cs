using UnityEngine;

/// <summary>
/// Puts every particle system tagged "Particle2D" on the foreground sorting layer and plays it.
/// </summary>
public class Particle2D : MonoBehaviour {	
	
	// set individual particle system Order value
	public int layerNumber = 1;
	
	// Use this for initialization
	void Start () {
		// Runs once at start, so objects given the tag later are not picked up. Every tagged
		// object must carry a particle system.
		GameObject[] objectsResult = GameObject.FindGameObjectsWithTag("Particle2D");
		foreach (GameObject item in objectsResult)
		{
			item.particleSystem.renderer.sortingLayerName = "Foreground";
			if(layerNumber != 1){
				item.particleSystem.renderer.sortingOrder = layerNumber;
			}else{
				item.particleSystem.renderer.sortingOrder = 1;
			}
			item.particleSystem.Play();
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
