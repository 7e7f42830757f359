using UnityEngine;

/// <summary>
/// Landing gear: the own helicopter lowers its wheels when it flies slowly just above the ground,
/// and raises them again once it climbs or speeds up (checked every 0.1 s).
/// </summary>
public static class ParkingManager
{
	/// <summary>
	/// Height above the ground (obstacles, layer 4) under which the wheels come down.
	/// </summary>
	private const float ParkingHeight = 30f;

	/// <summary>
	/// Speed under which the wheels come down.
	/// </summary>
	private const float ParkingSpeed = 40f;

	public static void Update(Helicopter helicopter)
	{
		var model = helicopter.Model;
		if (model == null || model.Body == null || !model.Visible)
		{
			return;
		}
		bool isLow = Physics.Raycast(model.Body.position, Vector3.down, ParkingHeight, 1 << 4);
		model.ShowHelicopterWheels(isLow && helicopter.Speed < ParkingSpeed);
	}
}
