/*
 * Clicking this collider gives the AdmobVNTIS banner two layout rules, left-aligned and vertically
 * centred, then shows a Toast; skipped when no instance exists.
 */
using UnityEngine;

public class clickToShowRules :MonoBehaviour
{

	void OnMouseDown ()
	{
	
		AdmobVNTIS obVNTIS = AdmobVNTIS._get ();
		if(obVNTIS!=null) {
			AdmobVNTIS.Rules[] rules=new AdmobVNTIS.Rules[]{AdmobVNTIS.Rules.ALIGN_PARENT_LEFT,AdmobVNTIS.Rules.CENTER_VERTICAL};
			obVNTIS.setRules (rules, 2);
			Toast.showText ("You've just clicked rules",Toast.LENGTH_SHORT);

		}
	

	}
}
