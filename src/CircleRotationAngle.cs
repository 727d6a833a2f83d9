using UnityEngine;

public class CircleRotationAngle : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Spins at a fixed 0.7 degrees per frame on Z, so the speed depends on the frame rate.
        transform.Rotate(Time.deltaTime, 0f, -0.7f);
    }
}
