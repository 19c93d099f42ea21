// Small working replacement for RCC_Camera, an outside car-following camera: third-person follow
// only.
using System;
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
	public Transform _playerCar;
	public float TPSHeight;
	public float TPSDistance;

	/// <summary>
	/// Stands TPSDistance behind the car along its heading and TPSHeight above it, facing its way.
	/// </summary>
	void LateUpdate()
	{
		if (_playerCar == null)
		{
			return;
		}
		double yaw = _playerCar.rotation.eulerAngles.y * Math.PI / 180;
		Vector3 car = _playerCar.position;
		transform.position = new Vector3(car.x - (float)Math.Sin(yaw) * TPSDistance, car.y + TPSHeight, car.z - (float)Math.Cos(yaw) * TPSDistance);
		transform.rotation = _playerCar.rotation;
	}
}
