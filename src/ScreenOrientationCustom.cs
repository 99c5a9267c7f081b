/*
 * ReverseOrientation swaps landscape left and landscape right. Any other orientation, including
 * portrait or auto-rotation, is left as it is, and the other methods are empty.
 */
using UnityEngine;

public class ScreenOrientationCustom : MonoBehaviour
{
    public ScreenOrientationCustom()
    {

    }
	void Start ()
    {
		
	}
	
	void Update ()
    {
		
	}

    public void ReverseOrientation()
    {
        if (Screen.orientation == ScreenOrientation.LandscapeLeft)
        {
            Screen.orientation = ScreenOrientation.LandscapeRight;
        }
        else if (Screen.orientation == ScreenOrientation.LandscapeRight)
        {
            Screen.orientation = ScreenOrientation.LandscapeLeft;
        }
    }
}
