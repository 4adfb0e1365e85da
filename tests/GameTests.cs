/*
 * Tests of the game scenes, driven through GameScene. Each test reloads a scene before building
 * it, so the shared object list starts empty. Clicks are given as space-separated column numbers
 * or r. Assertions read board rows (row 7 is the bottom), the info text, the score texts and which
 * buttons are shown. The bot test replaces UnityEngine.Random.Generator with a fixed list of picks
 * and puts a fresh one back afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in's scene is shared by all tests.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Gives the bot's random picks from a list.
    /// </summary>
    class Steered : System.Random
    {
        readonly Queue<int> picks;
        public Steered(params int[] picks) { this.picks = new Queue<int>(picks); }
        /// <summary>
        /// Ignores min and max and returns the listed values in order; if the list runs out,
        /// Dequeue throws.
        /// </summary>
        public override int Next(int min, int max) { return picks.Dequeue(); }
    }

    static GameScene Load(int buildIndex)
    {
        // LoadScene clears GameObject.Scene; without it, cylinders and buttons from an earlier
        // test would stay in Board's count and in tag lookups.
        SceneManager.LoadScene(buildIndex);
        return GameScene.Load(buildIndex);
    }

    /// <summary>
    /// Each click must reach its button.
    /// </summary>
    static void Click(GameScene scene, string columns)
    {
        foreach (string column in columns.Split(' '))
            Assert.Null(scene.Click(column));
    }

    static void AssertWon(GameScene scene, string red, string blue)
    {
        Assert.Equal(red, scene.Manager.redScoreText.text);
        Assert.Equal(blue, scene.Manager.blueScoreText.text);
        // A win shows on screen as every column button hidden and restart shown.
        Assert.All(scene.Buttons, b => Assert.False(b.activeSelf));
        Assert.True(scene.Restart.activeSelf);
    }

    [Fact]
    public void MenuLoadsTheSceneOfTheMode()
    {
        SceneManager.LoadScene(0);
        new SceneSelect().loadMultiplayer();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        SceneManager.LoadScene(0);
        new SceneSelect().loadComputer();
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void TwoPlayersTakeTurnsAndAFullColumnSwitchesItsButtonOff()
    {
        GameScene scene = Load(1);
        Assert.Equal("RUCH NIEBIESKIEGO", scene.Manager.info.text);
        Click(scene, "3");
        Assert.Equal("..B........", scene.Board()[7]);
        Assert.Equal("RUCH CZERWONEGO", scene.Manager.info.text);
        Click(scene, "3");
        Assert.Equal("..R........", scene.Board()[6]);
        Assert.Equal("RUCH NIEBIESKIEGO", scene.Manager.info.text);
        // Column 3 holds 2 cylinders, and these 5 clicks make 7. The eighth click fills all 8
        // rows, so only then does the button go off.
        Click(scene, "3 3 3 3 3");
        Assert.True(scene.Buttons[2].activeSelf);
        Click(scene, "3");
        Assert.False(scene.Buttons[2].activeSelf);
        Assert.NotNull(scene.Click("3"));
        // The eighth cylinder was placed on an even click, so it is red's.
        Assert.Equal("..R........", scene.Board()[0]);
    }

    [Fact]
    public void TheBotRepliesPassesOverAFullColumnAndTakesAWinningColumn()
    {
        // The finally block restores a plain generator even if an assertion fails, so later tests
        // never dequeue from this list.
        UnityEngine.Random.Generator = new Steered(1, 1, 1, 1, 1, 2, 3, 4, 5, 9);
        try
        {
            GameScene scene = Load(2);
            Click(scene, "1");
            Assert.Equal("Bot Losowy", scene.Manager.info.text);
            // Board stacks cylinders in the order they were made: the click's cylinder is at the
            // bottom, the bot's reply above it.
            Assert.Equal(new[] { "B..........", "R.........." }, scene.Board().Skip(6));
            Click(scene, "1 1 1 11 11 10 10");
            Assert.False(scene.Buttons[0].activeSelf);
            Assert.Equal("RBBBB....RR", scene.Board()[7]);
            Click(scene, "10");
            Assert.Equal("RBBBBB...RR", scene.Board()[7]);
            AssertWon(scene, "0", "1");
        }
        finally
        {
            UnityEngine.Random.Generator = new System.Random();
        }
    }

    [Theory]
    [InlineData("1 1 2 2 3 3 4 4 5")]
    [InlineData("1 2 1 2 1 2 1 2 1")]
    [InlineData("1 2 2 3 6 3 3 4 4 4 4 5 5 5 7 5 5")]
    [InlineData("11 10 10 9 6 9 9 8 8 8 8 7 7 7 5 7 7")]
    public void FiveInARowInAnyDirectionWinsAndScores(string columns)
    {
        // In two-player mode blue moves first, so the last click of each row is blue's. For
        // example, "1 1 2 2 3 3 4 4 5" puts blue on the bottom of columns 1 to 5.
        GameScene scene = Load(1);
        Click(scene, columns);
        AssertWon(scene, "0", "1");
    }

    [Fact]
    public void AFullBoardWithNoFiveIsADraw()
    {
        GameScene scene = Load(1);
        // These 88 clicks fill all 8 × 11 cells without a five.
        Click(scene, "1 1 1 1 1 1 1 1 2 2 2 2 2 2 2 2 5 3 3 3 3 3 3 3 3 4 4 4 4 4 4 4 4 5 5 5 5 5 5 5 6 6 6 6 6 6 6 6 9 7 7 7 7 7 7 7 7 8 8 8 8 8 8 8 8 9 9 9 9 9 9 9 10 10 10 10 10 10 10 11 11 11 11 11 11 11 11 10");
        Assert.Equal("REMIS", scene.Manager.info.text);
        Assert.True(scene.Restart.activeSelf);
        Assert.Equal("0", scene.Manager.redScoreText.text);
        Assert.Equal("0", scene.Manager.blueScoreText.text);
    }

    [Fact]
    public void AFiveMadeWithTheLastFreeCellWins()
    {
        GameScene scene = Load(1);
        Click(scene, "6 4 4 8 9 11 10 9 5 6 8 5 1 10 6 8 11 1 2 6 6 7 7 3 3 11 9 2 2 6 1 3 10 9 5 7 7 4 11 1 6 11 4 2 3 6 8 3 9 10 1 8 11 9 2 5 9 1 8 4 3 9 10 11 4 2 5 8 2 5 8 10 1 1 10 7 11 3 7 2 5 7 7 5 4 3 10 4");
        // The last click fills the last free cell and makes red's five, which is scored as a win,
        // not a draw.
        Assert.NotEqual("REMIS", scene.Manager.info.text);
        AssertWon(scene, "1", "0");
    }

    [Fact]
    public void RestartClearsTheBoardAndKeepsTheScores()
    {
        GameScene scene = Load(1);
        Click(scene, "1 1 2 2 3 3 4 4 5");
        Click(scene, "r");
        Assert.All(scene.Board(), row => Assert.Equal("...........", row));
        Assert.All(scene.Buttons, b => Assert.True(b.activeSelf));
        Assert.False(scene.Restart.activeSelf);
        Assert.Equal("1", scene.Manager.blueScoreText.text);
        // For blue to reach 2, red must move first after the restart. The leading 11 then puts
        // blue's cylinders on the bottom of columns 1 to 5.
        Click(scene, "11 1 1 2 2 3 3 4 4 5");
        AssertWon(scene, "0", "2");
    }
}
