/*
 * Paces back and forth along Z at 0.02 units per frame for 500 frames (10 units) each way, turning
 * 180° at each end until StopAnimal halts it.
 */
using UnityEngine;

public class SpiderMoving : MonoBehaviour {

	int distanceZ = 500;
	bool direction = true;
	private bool canMove = true;

	// Update is called once per frame
	void Update () {

		if (!canMove)
				return;

		distanceZ--;

		if (direction)
			transform.position += new Vector3 (0, 0, -0.02f);
		else
			transform.position += new Vector3 (0, 0, 0.02f);

		if (distanceZ == 0) {
			direction = !direction;
			distanceZ = 500;
			transform.Rotate (0, 0, 180);
		}
	}
	public void StopAnimal(){
		canMove = false;
	}
}
