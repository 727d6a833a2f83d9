using UnityEngine;

public class RotationWallYelow : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Turns a fixed 1 degree per frame on Z, which ties the speed to the frame rate.
        transform.Rotate(Time.deltaTime, 0f, 1f);
    }
}
