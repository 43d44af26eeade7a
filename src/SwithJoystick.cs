/*
 * Toggles between two on-screen control objects, activating one and deactivating the other, so one
 * shows.
 */
using UnityEngine;

public class SwithJoystick : MonoBehaviour
{

    public GameObject arrows;
    public GameObject joystick;

    public void ShowJoystick()
    {
        joystick.SetActive(true);
        arrows.SetActive(false);
    }

    public void ShowArrows()
    {
        joystick.SetActive(false);
        arrows.SetActive(true);
    }
}
