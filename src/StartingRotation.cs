/*
 * Gives the object a random roll around its local Z axis at start.
 */
using UnityEngine;

public class StartingRotation : MonoBehaviour
{
    void Start()
    {
        transform.localEulerAngles = new Vector3(0, 0, Random.Range(0f,360f));
    }
}
