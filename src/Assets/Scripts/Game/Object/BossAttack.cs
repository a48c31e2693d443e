/*
 * Spins a projectile 10 degrees per frame about Y, sets its fall to 8 units per second on every
 * physics step, and destroys it below y -20 or outside x ±6.
 */
using UnityEngine;

public class BossAttack : MonoBehaviour {
	private float rotatorY;
	// Use this for initialization
	void Start () {
		this.gameObject.renderer.sortingLayerName = "Foreground";
		this.gameObject.renderer.sortingOrder = 0;
	}
	
	// Update is called once per frame
	void Update () {
		rotatorY += 10;
		this.gameObject.transform.rotation = Quaternion.Euler(-180,rotatorY,0);

		if(this.gameObject.transform.position.y < -20f)
		{
			Destroy(this.gameObject);
		}

		if(this.gameObject.transform.position.x < -6f)
		{
			Destroy(this.gameObject);
		}

		if(this.gameObject.transform.position.x > 6f)
		{
			Destroy(this.gameObject);
		}
	}

	void FixedUpdate()
	{
		this.gameObject.rigidbody2D.velocity = new Vector2(0, -8);
	}
}
