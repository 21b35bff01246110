/*
 * Draws a large button in the top-left corner that wipes every PlayerPrefs key when pressed.
 */
using UnityEngine;

public class ClearUserData : MonoBehaviour
{
	
    private void ClearData()
    {
        PlayerPrefs.DeleteAll();
    }

    private void OnGUI()
    {
        // The button covers a 500×500 area at the screen origin.
        if(GUI.Button(new Rect(0, 0, 500, 500), "유저 정보 초기화!"))
        {
            ClearData();
        }
    }
}
