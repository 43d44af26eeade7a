using System;

[Serializable]
public partial class Camera : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject player;
    public int depthOffset;
    public int yoffset;
    public int horizontalOffset;

    public Camera()
    {
        depthOffset = -10;
        yoffset = 2;
    }

    public virtual void Update()
    {
        int zpos = depthOffset;
        // Vector3 is a struct, so each axis is set on a copy and written back; assigning to
        // transform.position.z directly does not compile.
        UnityEngine.Vector3 pos = transform.position;
        var newz = zpos;
        pos.z = newz;
        transform.position = pos;
        // Recomputed every frame, so the camera always sits yoffset above the player with no
        // smoothing or lag.
        float interpos = (player.transform.position.y + yoffset);
        UnityEngine.Vector3 cpos = transform.position;
        var newy = interpos;
        cpos.y = newy;
        transform.position = cpos;
        int newxpos = horizontalOffset;
        UnityEngine.Vector3 xpos = transform.position;
        var newx = newxpos;
        xpos.x = newx;
        transform.position = xpos;
    }

    public virtual void Main()
    {
    }
}
