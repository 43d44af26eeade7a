/*
 * Sets up the game scene. It finds the GUI and hint panel if they are unassigned, shows the hint
 * until it has been watched, starts the background music, and shows either the button or the touch
 * controls to match the chosen input type.
 */
using UnityEngine;

public class GameController : MonoBehaviour {

	public GameObject arrowControl;
	public GameObject touchControl;
	public GameObject endGamePanel;
	public GameObject hintPanel;
	public GUIElements gui;
	
	// Use this for initialization
	void Start () 
	{	
		if(gui == null)
		{
			gui = GameObject.Find("EventSystem").GetComponent<GUIElements>();
		}
		if(hintPanel == null)
		{
			hintPanel = GameObject.Find("panHint");
		}
		if(!GameSettings.instance.isHintWatched)
		{
			gui.ShowHint(hintPanel);
		}
		//  Creatin Background Music
		AudioManager.instance.CreateFileByName("BGMusic",AudioManager.instance.transform,true,GameSettings.instance.isMuted,true);
		
		if(GameSettings.instance.inputType == GameSettings.InputType.Buttons)
		{
			arrowControl.SetActive(true);
			touchControl.SetActive(false);
		}
		else{
			arrowControl.SetActive(false);
			touchControl.SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
        // This runs every frame, so a change to the input setting during play switches the visible
        // controls without reloading the scene.
        if (GameSettings.instance.inputType == GameSettings.InputType.Buttons)
        {
            arrowControl.SetActive(true);
            touchControl.SetActive(false);
        }
        else
        {
            arrowControl.SetActive(false);
            touchControl.SetActive(true);
        }
	}
}
