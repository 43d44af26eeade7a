/*
 * Shows frame time and frame rate at the top of the screen.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
	private float deltaTime = 0.0f;
	
	void Update(){ 
		// Each frame, the smoothed value moves a tenth of the way toward the new frame's duration:
		// 0.016 followed by a 0.026 frame gives 0.017.
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f; 
	}
	
	void OnGUI(){
		int w = Screen.width, h = Screen.height;
		
		GUIStyle style = new GUIStyle();
		
		Rect rect = new Rect(0, 0, w, h * 2 / 100);
		style.alignment = TextAnchor.MiddleCenter;
		style.fontSize = h * 3 / 100;
		style.normal.textColor = new Color (5.0f, 5.0f, 50.0f, 50.0f);
		float msec = deltaTime * 1000.0f; float fps = 1.0f / deltaTime;
		string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
		GUI.Label(rect, text, style); 
	}
}
