/*
 * Holds arrow, candy and coin label and frame references; Start and Update are empty.
 */
using UnityEngine;

public class real_world_screen : MonoBehaviour
{
	public GameObject leftArrow;
	public GameObject rightArrow;
	
	public UILabel scoreOfCandy;
	public UILabel scoreOfCoin;

	public GameObject frameOfCandy;
	public GameObject frameOfCoin;
	
	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}
}
