/*
 * Keeps the object at Target's position, 10 units back along z, both at start and every frame.
 */
using UnityEngine;

public class Cameraa : MonoBehaviour
{
    public GameObject Target;
    void Start()
    {
        transform.position = Target.transform.position + new Vector3(0,0,-10);
    }

    void Update()
    {
        transform.position = Target.transform.position + new Vector3(0,0,-10);
    }
}
