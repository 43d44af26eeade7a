/*
 * Shared enums for the character controller: ladder-top and ledge-hang phases, stun and
 * fall-damage options, touch buttons, directions and movement styles.
 */
using UnityEngine;

    /// <summary>
    /// Members take implicit values in declaration order, CLIMBING_UP being 0, so reordering
    /// changes any stored values.
    /// </summary>
    public enum LadderTopState{
        CLIMBING_UP,
        FINISHED_UP,
        CLIMBING_DOWN,
        CLIMBING_DOWN_ACTION,
        CLIMBING_DOWN_PAUSE,
        FINISHED_DOWN
    }

    public enum StunType
    {
        STOP_INPUT_ONLY,
        STOP_INPUT_AND_X_MOVEMENT,
        STOP_INPUT_AND_Y_MOVEMENT,
        STOP_INPUT_AND_ALL_MOVEMENT
    }

    public enum FallDamageAction
    {
        STUN,
        SEND_MESSAGE_DIE,
        SEND_MESSAGE_HIT,
        SIMPLE_HEALTH_DAMAGE
    }

	public enum TouchControllerButtonType
	{
		LEFT,
		RIGHT,
		UP,
		DOWN,
		RUN,
		JUMP
	}

	public enum RC_Direction
	{
		UP,
		DOWN,
		LEFT,
		RIGHT
	}

    public enum MovementStyle
    {

        PHYSICS_LIKE,
        DIGITAL,
        DIGITAL_WITH_SLIDE

    }

    public enum LedgeHangingState
    {
        TRANSITION,
        HANG,
        CLIMBING,
        FINISHED
    }
