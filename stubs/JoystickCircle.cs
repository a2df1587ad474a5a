// A small replacement for the on-screen JoystickCircle: the host pushes the stick by an offset
// (x right, y up, in stick radii); while its object is active it gives the angle (0 up, +pi/2 right)
// and the force (1 at most).
using UnityEngine;

public class JoystickCircle : MonoBehaviour
{
    float x, y;

    public void Push(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    bool Active => gameObject.activeInHierarchy;
    public float outputAngleRad => Active ? MathF.Atan2(x, y) : 0;
    public float outputForce => Active ? MathF.Min(1, MathF.Sqrt(x * x + y * y)) : 0;
}
