/*
 * Clicking this collider sets banner margins of 0.1 and 0 on the AdmobVNTIS instance, then applies
 * a single bottom-alignment rule; nothing happens when no instance exists.
 */
using UnityEngine;


public class clickToShowMarginAndThenAlign :MonoBehaviour
{



	void OnMouseDown ()
	{
		AdmobVNTIS obVNTIS = AdmobVNTIS._get ();
		if(obVNTIS!=null) {
			obVNTIS.setMargins (0.1f, 0f);
			AdmobVNTIS.Rules[] rules=new AdmobVNTIS.Rules[]{AdmobVNTIS.Rules.ALIGN_PARENT_BOTTOM};
			obVNTIS.setRules (rules, 1);
			Toast.showText ("You've just clicked margin&align",Toast.LENGTH_SHORT);

		}
	
	}
}
