/*
 * Flags the car as parked when at least four carsensor-tagged objects sit inside this object's
 * collider bounds and the car moves slower than 0.9 km/h.
 */
using UnityEngine;

[System.Serializable]

public class CarParkingSpot : MonoBehaviour
{
	private bool parked;
	
	public CarControl controlCar;
	
	void Start ()
	{
	}

	void Awake()
	{
		controlCar = GameObject.Find("SportCoupe").GetComponent<CarControl>();


	}

	
	// Update is called once per frame
	void Update () 
	{
		int count = 0;
		Bounds theBounds;
		float hiz;
		
		GameObject theCar = GameObject.Find ("SportCoupe");
		
		if (theCar)
		{
			theBounds = this.gameObject.collider.bounds;
			
			GameObject[] sensorArray = GameObject.FindGameObjectsWithTag("carsensor");
			
			for (int i = 0; i < sensorArray.Length; i++)
			{
				if (theBounds.Contains(sensorArray[i].transform.position))
					count ++;
			}

			if (count >= 4)
			{
				// Converts m/s to km/h, so 0.2 m/s is 0.72 km/h and counts as parked.
				hiz = theCar.rigidbody.velocity.magnitude * 3.6f;
				if (hiz < 0.9f)
				{
					controlCar.isCarParked = true;
				}else{
					controlCar.isCarParked = false;
				}

			
			}
			
		}
	}
	
}
