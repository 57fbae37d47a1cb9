/*
 * Rotates the object by -1.25 degrees about local Z each frame, so speed follows frame rate.
 */
using UnityEngine;

public class AnimationRotation : MonoBehaviour
{
	private void Update()
	{
		transform.localEulerAngles += new Vector3(0f, 0f, -1.25f);
	}
}
