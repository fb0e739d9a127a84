/*
 * Clicking this object's collider shows the AdmobVNTIS banner and reports it with a Toast.
 */
using UnityEngine;

public class clickToShowBanner :MonoBehaviour
{



	void OnMouseDown ()
	{
		AdmobVNTIS._showBanner();
		Toast.showText ("You've just clicked showBanner",Toast.LENGTH_SHORT);


	}
}
