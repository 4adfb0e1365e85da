/*
 * Unity component that builds one Game in Start from its inspector fields and forwards UI calls to
 * it: add_cylinder with a 1-based column, restart_button for a new round.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    Game game_connect_5;
    public int type = 1; //Gamemode, 1 to with random bot, 2 to multiplayer
    public GameObject redCylinder;
    public GameObject blueCylinder;
    public Text info;
    public Text redScoreText;
    public Text blueScoreText;

    public void add_cylinder(int x)
    {
        game_connect_5.do_move(x);
    }

    public void restart_button()
    {
        game_connect_5.reset_state();
    }

    void Start() 
    {
        game_connect_5 = new Game(type, redCylinder, blueCylinder, info, redScoreText, blueScoreText);
    }
}
