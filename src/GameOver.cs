/*
 * Holds end-of-round state as a singleton set in Awake. SelectWinner stops both players' move
 * animation, sets GamePause, which the player and gift-drop code check before acting, writes the
 * winner text and starts the menu's endgame animation; any other name does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
public class GameOver : MonoBehaviour {

    static GameOver _self;
    public Animator Anim_Player1;
    public Animator Anim_Player2;
    public bool GamePause;
	public Animator Anim_Menu;
	public Text WinerName;

    public static GameOver Self_
	{
		get{
			return _self;
		}
	}

    void Awake()
    {
        _self = this;
    }

    public void SelectWinner(string winnerName)
    {
        if(winnerName == "player1")
        {
            Anim_Player1.SetFloat("move_X", 0);
            Anim_Player2.SetFloat("move_X", 0);
            GamePause = true;
			WinerName.text = "Player1 Win";
			Anim_Menu.SetBool("endgame",true);
        }
        if (winnerName == "player2")
        {
            Anim_Player1.SetFloat("move_X", 0);
            Anim_Player2.SetFloat("move_X", 0);
            GamePause = true;
			WinerName.text = "Player2 Win";
			Anim_Menu.SetBool("endgame",true);
        }
    }

}
