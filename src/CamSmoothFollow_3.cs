using UnityEngine;

// Sits at the driver's seat, left of the car's middle.
public class CamSmoothFollow_3 : MonoBehaviour
{
	public Vector3 seat = new Vector3(-0.4f, 0.8f, 0);

	Transform car;

	void Start()
	{
		car = GameObject.Find("SportCoupe").transform;
	}

	void LateUpdate()
	{
		transform.position = car.position + car.right * seat.x + Vector3.up * seat.y + car.forward * seat.z;
	}
}
