/*
 * Clicking this collider sets banner margins of 0.3 and 0.3 on the AdmobVNTIS instance, if one
 * exists, then shows a Toast.
 */
using UnityEngine;

public class clickToShowMargin :MonoBehaviour
{



	void OnMouseDown ()
	{
		
		AdmobVNTIS obVNTIS = AdmobVNTIS._get ();
		if(obVNTIS!=null) {
			obVNTIS.setMargins (0.3f, 0.3f);
				
			Toast.showText ("You've just clicked margin",Toast.LENGTH_SHORT);
		}
	

	}
}
