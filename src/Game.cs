/*
 * Runs a drop-piece game on an 11-column, 8-row grid where five in a line (vertical, horizontal or
 * diagonal) wins, driving Unity objects for the pieces, column buttons and score text. A move
 * enters do_move with a 1-based column, lands in the lowest empty cell, spawns a cylinder, then
 * ends in a win, a draw on a full board, or a turn change through set_info. In mode 1 the human
 * plays red, and do_move calls computer_move at once, which plays blue in an immediately winning
 * column if there is one, else in a random open column. board, cylinders_in_board and round are
 * shared by every step, and the scores survive reset_state.
 */
using UnityEngine;
using UnityEngine.UI;


public class Game
{
    private int width = 11;
    private int height = 8;
    /// <summary>
    /// Player of the current move, 1 red and 2 blue; between placing a piece and calling set_info
    /// it still holds the player who just moved.
    /// </summary>
    private int round = 1;
    private GameObject[] buttons = new GameObject[11];
    private GameObject[] spawnpoints = new GameObject[11];
    /// <summary>
    /// Indexed [column, row], 0 empty, otherwise the player number; row 0 is the top, so a column
    /// is full once its row 0 is set.
    /// </summary>
    private int[,] board = new int[11,8];
    /// <summary>
    /// Scratch copy for the bot's win search, so trial pieces never touch board.
    /// </summary>
    private int[,] test_board = new int[11,8];
    /// <summary>
    /// Parallel to board; clear_board uses it to find which cells to destroy and zero.
    /// </summary>
    private GameObject[,] cylinders_in_board = new GameObject[11,8];

    private int redScore;
    private int blueScore;
    private int gameMode;
    private GameObject reset_button;
    private GameObject redCylinder;
    private GameObject blueCylinder;
    
    private Text info;
    private Text redScoreText;
    private Text blueScoreText;

    /// <summary>
    /// Also brings back buttons hidden when their column filled.
    /// </summary>
    public void reset_buttons()
    {
        for(int i = 0; i < width; i++)
            buttons[i].SetActive(true);
        reset_button.SetActive(false);
    }

    public void reset_state()
    {
        // set_info runs last so it flips round away from the last mover: after red (round 1) wins,
        // blue moves first in the next game.
        reset_buttons();
        clear_board();
        set_info();
    }

    private void clear_board() // Clear the board and destroy all cylinders
    {
        // Only cells with a stored cylinder are zeroed; each move stores both, so this empties
        // every occupied cell.
        for (int k = 0; k < width; k++)
            for (int j = 0; j < height; j++)
                if (cylinders_in_board[k,j] != null)
                {
                    MonoBehaviour.Destroy(cylinders_in_board[k,j]);
                    board[k, j] = 0;
                }
    }

    private void set_remis_state()
    {
        reset_button.SetActive(true);
        info.text = "REMIS";
    }

    /// <summary>
    /// Pieces stack from the bottom, so the board is full exactly when each top cell (row 0) is
    /// taken.
    /// </summary>
    private bool check_if_board_full()
    {
        for (int i = 0; i < width; i++)
        {
            if (board[i,0] == 0) return false;
        }
        return true;
    }

    private void set_win_state()
    {
        // round still holds the player who just moved, so that player scores.
        if (round == 1) redScore++;
        else blueScore++;
        redScoreText.text = redScore.ToString();
        blueScoreText.text = blueScore.ToString();
        for (int i = 0; i < width; i++)
            buttons[i].SetActive(false);
        reset_button.SetActive(true);
    }

    private void set_info()
    {
        // In two-player mode this is what passes the turn; in bot mode it only sets the text and
        // round is set by do_move and computer_move.
        if(gameMode == 1)
        {
            info.text = "Bot Losowy";
        }
        else
        {
            if (round == 1)
            {
                round = 2;
                info.text = "RUCH NIEBIESKIEGO";
            }
            else
            {
                round = 1;
                info.text = "RUCH CZERWONEGO";
            }
        }

    }

    /// <summary>
    /// x is 1-based (1..11) and its column must have a free row 0; this is not tested here, it
    /// relies on the full column's button being hidden.
    /// </summary>
    public void do_move(int x)
    {
        if(gameMode == 1) round = 1;
        int i = 0;
        // The scan stops above the first occupied cell, e.g. with rows 5-7 taken, board[x-1,5] !=
        // 0 stops at i = 4; an empty column runs through to i = 7, the bottom.
        for (i = 0; i < height-1; i++) //Sprawdzenie na ktorej wysokosci zostanie postawiony pionek 
            if(board[x - 1, i + 1] != 0)
                break;

        board[x - 1,i] = round; // Ustawienie pionka na tablicy

        GameObject cylinder;
        if (round == 1)
            cylinder = MonoBehaviour.Instantiate(redCylinder, spawnpoints[x - 1].transform.position, redCylinder.transform.rotation); //Tworzy pionek na tablicy
        else
            cylinder = MonoBehaviour.Instantiate(blueCylinder, spawnpoints[x - 1].transform.position, blueCylinder.transform.rotation); //Tworzy pionek na tablicy
        cylinders_in_board[x-1, i] = cylinder; 

        if (i == 0)
            buttons[x - 1].SetActive(false); //Dezaktywacja przycisku

        //sprawdzanie zakonczenia gry:
        if (check_if_end(round))
        {
            // Win is tested before fullness, so a winning last piece counts as a win, not a draw.
            set_win_state();
        }
        else if (check_if_board_full())
        {
            set_remis_state();
        }
        else
        { 
            set_info();
            if(gameMode == 1)
            {
                // The bot answers inside the same call, so one click plays both moves.
                computer_move();
            }
        }
    }

    /// <summary>
    /// Tries columns left to right, so the lowest-index winner is taken; it only looks for bot
    /// wins, not red lines to block.
    /// </summary>
    private int check_if_better_move() // check if there is a column where the bot's cylinder would win the game
    {
        // Recopied on every call so test_board matches the current position.
        for (int i = 0; i < width; i++)
            for (int j = 0; j < height; j++)
                test_board[i, j] = board[i, j];

        for (int i = 0; i < width; i++)
        {
            if (test_board[i, 0] == 0) 
            {
                int h = 0;
                for (h = 0; h < height - 1; h++) //Sprawdzenie na ktorej wysokosci zostanie postawiony pionek 
                    if (test_board[i, h + 1] != 0)
                        break;

                test_board[i, h] = 2;
                if (check_if_end_test(2))
                    return i;
                else
                    test_board[i, h] = 0; 
            }
        }
        return -1;
    }

    private void computer_move()
    {
        round = 2; // bot plays as the blue player
        int x = check_if_better_move(); //Sprawdzenie czy istnieje ruch wygrywajacy dla bota

        if (x != -1)
            x = x + 1;
        else
        {
            do
            {
                // The int overload excludes the maximum, so x is 1..11; draws repeat until an open
                // column comes up, which ends because this only runs when the board is not full.
                x = Random.Range(1, width + 1);
            }
            while(board[x-1,0] != 0);
        }

        int i = 0;
        for (i = 0; i < height - 1; i++) //Sprawdzenie na ktorej wysokosci zostanie postawiony pionek
            if (board[x - 1, i + 1] != 0) 
                break;

        board[x - 1, i] = round; // Ustawienie pionka na tablicy

        // The blue piece spawns 2 units above the column's spawn point.
        cylinders_in_board[x - 1, i] = MonoBehaviour.Instantiate(blueCylinder, spawnpoints[x - 1].transform.position + new Vector3(0f, 2f, 0f), blueCylinder.transform.rotation); //Tworzy pionek na tablicy

        if (i == 0)
            buttons[x - 1].SetActive(false); //Dezaktywacja przycisku

        //sprawdzanie zakonczenia gry:
        if (check_if_end(round))
        {
            set_win_state();
        }
        else if (check_if_board_full())
        {
            set_remis_state();
        }
        else
        {
            set_info();
        }
    }

    /// <summary>
    /// Same scan as check_if_end, but reading test_board.
    /// </summary>
    private bool check_if_end_test(int player) // Modified check_if_end function to use test_board table instead of normal board table
    {
        for (int j = 0; j < height - 4; j++)
            for (int i = 0; i < width; i++)
                if (test_board[i, j] == player && test_board[i, j + 1] == player && test_board[i, j + 2] == player && test_board[i, j + 3] == player && test_board[i, j + 4] == player)
                    return true;

        for (int i = 0; i < width - 4; i++)
            for (int j = 0; j < height; j++)
                if (test_board[i, j] == player && test_board[i + 1, j] == player && test_board[i + 2, j] == player && test_board[i + 3, j] == player && test_board[i + 4, j] == player)
                    return true;

        for (int i = 4; i < width; i++)
            for (int j = 0; j < height - 4; j++)
                if (test_board[i, j] == player && test_board[i - 1, j + 1] == player && test_board[i - 2, j + 2] == player && test_board[i - 3, j + 3] == player && test_board[i - 4, j + 4] == player)
                    return true;

        for (int i = 4; i < width; i++)
            for (int j = 4; j < height; j++)
                if (test_board[i, j] == player && test_board[i - 1, j - 1] == player && test_board[i - 2, j - 2] == player && test_board[i - 3, j - 3] == player && test_board[i - 4, j - 4] == player)
                    return true;

        return false;
    }
    /// <summary>
    /// Scans the whole board, not just around the last move; bounds keep indices in range, e.g.
    /// with height 8, j runs 0..3 so j+4 reaches row 7.
    /// </summary>
    private bool check_if_end(int player) //Sprawdzenie wszystkich mozliwych kombinacji zakonczenia gry
    {
        for (int j = 0; j < height-4; j++)
            for (int i = 0; i < width; i++)
                if (board[i, j] == player && board[i, j + 1] == player && board[i, j + 2] == player && board[i, j + 3] == player && board[i, j + 4] == player)
                    return true;

        for(int i = 0; i < width - 4; i++)
            for (int j = 0; j < height; j++)
                if (board[i, j] == player && board[i + 1, j] == player && board[i + 2, j] == player && board[i + 3, j] == player && board[i + 4, j] == player)
                    return true;

        // Diagonal from (i, j) to (i-4, j+4); i starts at 4 so i-4 never drops below column 0.
        for (int i = 4; i < width; i++)
            for (int j = 0; j < height - 4; j++)
                if (board[i, j] == player && board[i - 1, j + 1] == player && board[i - 2, j + 2] == player && board[i - 3, j + 3] == player && board[i - 4, j + 4] == player)
                    return true;

        // The other diagonal, from (i, j) to (i-4, j-4).
        for (int i = 4; i < width; i++)
            for (int j = 4; j < height; j++)
                if (board[i, j] == player && board[i - 1, j - 1] == player && board[i - 2, j - 2] == player && board[i - 3, j - 3] == player && board[i - 4, j - 4] == player)
                    return true;

        return false;
    }

    /// <summary>
    /// mode 1 plays against the bot; any other value is two-player.
    /// </summary>
    public Game(int mode, GameObject red, GameObject blue, Text infoText, Text redText, Text blueText)
    {
        redCylinder = red;
        blueCylinder = blue;
        info = infoText;
        redScoreText = redText;
        blueScoreText = blueText;
        gameMode = mode;
        // With round starting at 1, two-player mode flips it to 2 here, so blue moves first.
        set_info();

        for (int i = 1; i <= width; i++)
        {
            // Buttons and spawn points are looked up by tags Button1..Button11 and Spawn1..Spawn11
            // and stored 0-based.
            buttons[i-1] = GameObject.FindGameObjectWithTag("Button" + i.ToString());
            spawnpoints[i-1] = GameObject.FindGameObjectWithTag("Spawn" + i.ToString());
        }

        reset_button = GameObject.FindGameObjectWithTag("resetButton");
        // No cylinders exist yet, so clear_board destroys nothing here.
        clear_board();
        reset_buttons();
    }
}
