/*
 * Each LateUpdate jumps to the car's position plus height, with no easing or turning.
 */
using UnityEngine;

// Stands straight above the car.
public class CamSmoothFollow_2 : MonoBehaviour
{
	public float height = 20;

	Transform car;

	void Start()
	{
		car = GameObject.Find("SportCoupe").transform;
	}

	void LateUpdate()
	{
		transform.position = car.position + Vector3.up * height;
	}
}
