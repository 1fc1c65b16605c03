/*
 * Drives the game through Program's text commands and checks the scene listing it returns: lane
 * changes by keys and touches, the menu's high score, quitting, enemy timing, pausing, and the end
 * of a game with its saved score. The constructor resets the scaled frame count that Time.time
 * comes from, so the times in each test count from a fresh game scene. Die reads the listing to
 * find the first enemy's lane and steps under it.
 */
using UnityEngine;
using Xunit;
using static Program;
using static Xunit.Assert;

// The engine's state is static: the tests share one class, each started anew in the game.
public class GameTests
{
    public GameTests()
    {
        Engine.frames = 0;
        Start();
        // The empty first command runs the frame that builds the menu, so MenuScript exists to be
        // invoked; the second command's own frame already builds the game.
        Play(";MenuScript.LoadScene Game");
    }

    // Runs commands split at ';' and returns the last scene.
    static string Play(string commands) => System.Array.ConvertAll(commands.Split(';'), Run)[^1];

    // Steps under the first enemy and waits for the hit.
    static string Die()
    {
        // After 3 s the first enemy is listed with its lane; the player starts at x 0, so one
        // arrow at most puts it under the enemy.
        var scene = Run("wait 3");
        return Play((scene.Contains("Enemy <2") ? "RightArrow" : scene.Contains("Enemy <-2") ? "LeftArrow" : "") + ";wait 2");
    }

    [Fact]
    public void ArrowKeysChangeLanesButNotPastTheOuterOnes()
    {
        Contains("Player <2, -4", Play("RightArrow;RightArrow"));
        Contains("Player <-2, -4", Play("LeftArrow;LeftArrow;LeftArrow"));
    }

    [Fact]
    public void ATouchMovesTowardItsHalfOfTheScreen()
    {
        // 640 is half of the 1280 screen width, so the player stays; two touches on the right and
        // one on the left end back at 0.
        Contains("Player <0, -4", Run("touch 640"));
        Contains("Player <0, -4", Play("touch 900;touch 900;touch 100"));
    }

    [Fact]
    public void TheMenuShowsTheSavedHighScore()
    {
        PlayerPrefs.SetInt("HighScore", 7);
        Contains("HighScore: 7", Run("GameManager.loadScene Menu"));
    }

    [Fact]
    public void TheQuitButtonEndsTheProgram()
    {
        Play("GameManager.loadScene Menu;MenuScript.quit");
        True(Application.quitting);
    }

    [Fact]
    public void OneEnemyFallsAfter2Point9SecondsWithForce275()
    {
        // 2.85 s is 171 frames without an enemy; 1.05 s more brings the total to 234 frames.
        DoesNotContain("Enemy <", Run("wait 2.85"));
        Matches(@"Enemy <-?\d, 0.5, 0>", Run("wait 1.05"));
    }

    [Fact]
    public void TheBottomDestroysEnemies()
    {
        Run(Run("wait 3").Contains("Enemy <0") ? "RightArrow" : "");
        DoesNotContain("Enemy <", Run("wait 2.5"));
    }

    [Fact]
    public void TheScoreCountsWholeSeconds() => Contains("Score: 3", Run("wait 3"));

    [Fact]
    public void PauseStopsTimeAndThePlayerUntilResumed()
    {
        Matches("Player <0, -4.+PauseImage.+Score: 0", Play("Escape;RightArrow;wait 2"));
        Contains("Player <2, -4, 0> | GameManager <0, -6, 0> | Score: 1", Play("GameManager.togglePause;RightArrow;wait 1"));
    }

    [Fact]
    public void AHitEndsTheGameAndSavesABetterScore()
    {
        PlayerPrefs.SetInt("HighScore", 99);
        var end = Die();
        // Once the game has ended, neither time nor keys change the listing.
        Contains("EndImage <0, 0, 0> | Score: 4", end);
        foreach (var command in new[] { "wait 1", "Escape", "LeftArrow", "RightArrow" })
            Equal(end, Run(command));
        Equal(99, PlayerPrefs.GetInt("HighScore", 0));
        PlayerPrefs.SetInt("HighScore", 0);
        Run("GameManager.loadScene Game");
        Die();
        Equal(5, PlayerPrefs.GetInt("HighScore", 0));
    }

    [Fact]
    public void LoadingTheGameAgainStartsAFreshOne()
    {
        Die();
        Contains("Player <0, -4, 0> | GameManager <0, -6, 0> | Score: 1", Play("GameManager.loadScene Game;wait 1"));
    }
}
