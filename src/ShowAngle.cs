using UnityEngine;

public class ShowAngle : MonoBehaviour
{
	public void Display(float angle) 
    { 
    	// F0 rounds to a whole number with no decimals, e.g. 12.6 shows as "13".
    	// Needs a GUIText component on this object.
    	guiText.text = string.Format("{0:F0}", angle);
    }
}
