using UnityEngine;

public class SimpleRotate : MonoBehaviour
{
    public Vector3 speed;

    void Start()
    {
    }


    // Rotates the transform every frame.
    void Update()
    {
        // speed is in degrees per second per axis; deltaTime makes the turn rate independent of
        // frame rate.
        transform.Rotate(speed * Time.deltaTime);
    }
}
