/*
 * Clicking this object's collider hides the AdmobVNTIS banner and reports it with a Toast.
 */
using UnityEngine;

public class clickToHideBanner :MonoBehaviour
{

	void OnMouseDown ()
	{
		AdmobVNTIS._hideBanner();
		Toast.showText ("You've just clicked hideBanner",Toast.LENGTH_SHORT);

	}
}
