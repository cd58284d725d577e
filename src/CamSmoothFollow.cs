using UnityEngine;

// Eases toward a point behind and above the car.
public class CamSmoothFollow : MonoBehaviour
{
	public float distance = 6;
	public float height = 3;
	public float damping = 5;

	Transform car;

	void Start()
	{
		car = GameObject.Find("SportCoupe").transform;
	}

	void LateUpdate()
	{
		Vector3 target = car.position - car.forward * distance + Vector3.up * height;
		transform.position = Vector3.Lerp(transform.position, target, damping * Time.deltaTime);
	}
}
