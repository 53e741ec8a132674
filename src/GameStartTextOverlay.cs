/*
 * Title screen that draws a full-screen image and two buttons centred near mid-height, one loading
 * the World scene and one quitting.
 */
using UnityEngine;

public class GameStartTextOverlay : MonoBehaviour {

    public Texture gameWonTexture;

    private int _buttonWidth = 150;
    private int _buttonHeight = 30;
    private int _offset = 50;



	
	void Update () {
	
	}

	void Start () {
	}

    void OnGUI()
    {
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), gameWonTexture);
        // The first button's bottom edge is at mid-height; the exit button sits 50 pixels lower,
        // so the 30-high buttons do not overlap.
        if (GUI.Button(new Rect(Screen.width / 2 - _buttonWidth / 2, (Screen.height / 2) - _buttonHeight, _buttonWidth, _buttonHeight), "Start Your Journey"))
        {
            Application.LoadLevel("World");
        }

        if (GUI.Button(new Rect(Screen.width / 2 - _buttonWidth / 2, (Screen.height / 2) - _buttonHeight + _offset, _buttonWidth, _buttonHeight), "Exit Game"))
        {
            Application.Quit();
        }

    }

}
