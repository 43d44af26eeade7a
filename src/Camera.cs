/*
 * Each frame, places this object at a fixed depth and fixed x while following the player's height.
 */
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
        // Vector3 is a struct, so each axis is changed on a copy and written back to
        // transform.position.
        UnityEngine.Vector3 pos = transform.position;
        pos.z = depthOffset;
        transform.position = pos;
        UnityEngine.Vector3 cpos = transform.position;
        // player must be assigned; the camera sits yoffset units above it, 2 by default.
        cpos.y = player.transform.position.y + yoffset;
        transform.position = cpos;
        UnityEngine.Vector3 xpos = transform.position;
        // x is horizontalOffset itself, not relative to the player, so sideways player movement is
        // not followed.
        xpos.x = horizontalOffset;
        transform.position = xpos;
    }

    public virtual void Main()
    {
    }
}
