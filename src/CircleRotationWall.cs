using UnityEngine;

public class CircleRotationWall : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // This is the same as CircleRotationAngle but turns the opposite way on Z.
        transform.Rotate(Time.deltaTime, 0f, 0.7f);
    }
}
