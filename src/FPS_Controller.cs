/*
 * Draws frame time and frames per second at the top of the screen from a smoothed delta that uses
 * unscaled time, so slow motion doesn't change the reading.
 */
using UnityEngine;

public class FPS_Controller : MonoBehaviour
{
	public bool status = true;
	float deltaTime = 0.0f;

	void Awake()
	{
		Application.targetFrameRate = 600;
	}
	void Update()
	{
		if (status == true) {
			// Each frame moves the average a tenth of the way towards the latest delta.
			deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
		}
	}

	void OnGUI()
	{
		if (status == true) {
			int w = Screen.width, h = Screen.height;

			GUIStyle style = new GUIStyle ();

			Rect rect = new Rect (0, 0, w, h * 2 / 100);
			style.alignment = TextAnchor.UpperCenter;
			style.fontSize = h * 6 / 200;
			style.normal.textColor = Color.white;
			float msec = deltaTime * 1000.0f;
			float fps = 1.0f / deltaTime;
			string text = string.Format ("{0:0.0} ms ({1:0.} fps)", msec, fps);
			GUI.Label (rect, text, style);
		}
	}
}
