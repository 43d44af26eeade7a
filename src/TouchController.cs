/*
 * Turns cross-platform virtual axes and on-screen button holds into the inherited x and
 * jumpButtonDown inputs the character reads.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class TouchController : RaycastCharacterInput
{
	public RaycastCharacterController controller;

    public float horizontal;
    public float vertical;

    public float verticalJump = 0.1f;

    public bool allowRun = false;
    private bool running;
    private bool joyJump;

    public Joystick joystick;

    private bool isMoveLeft;
    private bool isMoveRight;

    void Awake()
    {
    }

    void Update()
    {

        // Held buttons set x each frame; with both held, right wins because it is checked last.
        if (isMoveLeft)
        {
            x = -1;
        }
        if (isMoveRight)
        {
            x = 1;
        }
    }

    void FixedUpdate()
    {
        //Movement
        horizontal = CrossPlatformInputManager.GetAxis("Horizontal");
        vertical = CrossPlatformInputManager.GetAxis("Vertical");

        running = false;

        // Axis values between -0.25 and 0.25 count as zero, so small stick drift gives no
        // movement.
        if (horizontal < 0.25f && horizontal > -0.25f)      //X Movement function
            x = 0f;
        else
            x = horizontal;

        // Pushing up past 0.1 fires one jump and sets hasJumped, so a held stick doesn't retrigger
        // while that flag stays set.
        if (!joystick.hasJumped && (vertical > 0.1f))            //Axis Y Movement function
        {
			jumpButtonDown = true;
            joystick.hasJumped = true;
        }

        if (allowRun && running)
            x *= 2f;
    }

    public void LateUpdate()
    {
        // Clears the jump flag after the frame's updates, so a press counts for one frame only.
        jumpButtonDown = false;
    }

    public void Jump()
    {
        jumpButtonDown = true;
    }

    // Joystick
    public void LeftMoveDown()
    {
        isMoveLeft = true;
    }

    public void LeftMoveUp()
    {
        isMoveLeft = false;
    }

    public void RightMoveDown()
    {
        isMoveRight = true;
    }

    public void RightMoveUp()
    {
        isMoveRight = false;
    }
}
