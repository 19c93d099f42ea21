/*
 * Takes 100 from GameManager's clean-driving points each time an object tagged "Player" collides
 * with this obstacle.
 */
using UnityEngine;

public class ObstacleCollision : MonoBehaviour
{

	void OnCollisionEnter(Collision other)
	{
		if(other.collider.gameObject.tag =="Player")
		{
			GameManager.instance.CleanDrivingPoints-=100;
		}
	}
}
