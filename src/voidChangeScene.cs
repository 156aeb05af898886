/*
 * Button handlers for scenes: build index 1 starts play, index 0 is the menu, Retery reloads the
 * current scene, and quit exits.
 */
using UnityEngine;

public class voidChangeScene : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}

    public void play()
    {
        Application.LoadLevel(1);
    }

    public void quit()
    {
        Application.Quit();
    }

    public void Retery()
    {
        Application.LoadLevel(Application.loadedLevel);
    }

    public void returnmenu()
    {
        Application.LoadLevel(0);
    }
}
