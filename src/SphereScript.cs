using UnityEngine;

public class SphereScript : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // Turns one degree about the local Y axis each frame, so speed follows frame rate.
        transform.Rotate(0, 1f, 0);
    }
}
