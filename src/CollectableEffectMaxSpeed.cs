/*
 * Temporarily multiplies a car's top speed when the collectable is hit. It then counts the
 * lifetime down in fixed steps and restores the saved top speed before calling PreFinish.
 */
using UnityEngine;

public class CollectableEffectMaxSpeed: CollectableEffect {
	
	public float maxSpeedMultiplier = 1.0f;
	public float lifetime = 5.0f;
	
	GameObject car;
	float oldMaxSpeed;
	
	public override CollectableType GetCollectableType() { return CollectableType.PowerUp; }

	public override void Hit(GameObject car)
	{
		this.car = car;
		oldMaxSpeed = this.car.GetComponent<UnityStandardAssets.Vehicles.Car.CarController>().m_Topspeed;
		this.car.GetComponent<UnityStandardAssets.Vehicles.Car.CarController>().m_Topspeed = oldMaxSpeed * maxSpeedMultiplier;
	}
	
	public void FixedUpdate()
	{
		// Nothing counts down until Hit has stored a car.
		if (car) {
			lifetime -= Time.fixedDeltaTime;
			if (lifetime <=0) {
				car.GetComponent<UnityStandardAssets.Vehicles.Car.CarController>().m_Topspeed = oldMaxSpeed;
				PreFinish();
			}
		}
	}
}
