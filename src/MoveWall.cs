using UnityEngine;

public class MoveWall : MonoBehaviour
{
    public Vector3 Target;
    public float WallX;
    public float WallY;
    float X, Y;
    public float speed;

    // Update is called once per frame
    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, Target, Time.deltaTime * speed);
        // Any target other than (WallX, WallY) is the far end. The first end reached is saved in X,Y
        // so the wall can ping-pong between it and (WallX, WallY).
        if (transform.position == Target && (Target.x != WallX || Target.y != WallY))
        {
            X = Target.x;
            Y = Target.y;
            Target.x = WallX;
            Target.y = WallY;
        }
        else if (transform.position == Target && Target.x == WallX && Target.y == WallY)
        {
            Target.x = X;
            Target.y = Y;
        }
    }

}
