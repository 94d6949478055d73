/*
 * Exercises the game through GameScene: each test gets a fresh scene on its own temporary prefs
 * file, clicks buttons by command, drives the pointer with Engine.Press, Move and Release,
 * advances time in 0.02 s frames and asserts on objects, texts, colours and stored prefs. Meteors
 * come only from the game's spawner; NextMeteor waits for the next one and moves it where a hit or
 * a shot is wanted, and HitShip and LoseRound build on it. Tests that need stored values write the
 * file first and rebuild the scene, and rebuilding on the same file checks that choices persist.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests : IDisposable
{
    /// <summary>
    /// GetTempFileName creates an empty file, which the stub's PlayerPrefs reads as holding no
    /// keys; xUnit makes a new instance, and so a new file, for each test.
    /// </summary>
    string Prefs = Path.GetTempFileName();
    GameScene Scene;

    public GameTests()
    {
        Scene = new GameScene(Prefs);
    }

    public void Dispose()
    {
        File.Delete(Prefs);
    }

    /// <summary>
    /// Clicks in order with no frame between them, failing on the first that is missing or hidden.
    /// </summary>
    void Click(params string[] Buttons)
    {
        foreach (string Button in Buttons)
        {
            Assert.Null(Scene.Click(Button));
        }
    }

    // Waits for the next meteor that the game spawns and puts it at X, Y.
    Meteor_Script NextMeteor(float X, float Y)
    {
        // Snapshots the meteors present, then waits up to 25 frames (0.5 s) for the count to grow;
        // First throws if no new one appeared.
        Meteor_Script[] Before = Scene.Meteors;
        for (int i = 0; i < 25 && Scene.Meteors.Length <= Before.Length; i++)
        {
            Scene.Wait(0.02f);
        }
        Meteor_Script Meteor = Scene.Meteors.Except(Before).First();
        Meteor.transform.position = new Vector3(X, Y, 0);
        return Meteor;
    }

    void HitShip()
    {
        // The ship starts at (0, -4.5), so the meteor lands on it and the next frame fires the
        // trigger.
        NextMeteor(0, -4.5f);
        Scene.Wait(0.02f);
    }

    void LoseRound()
    {
        HitShip();
        HitShip();
        HitShip();
        // Three hits end the round; 5 s covers the 0.5 s and 4.5 s steps that
        // LosingAllLivesEndsAndResetsTheRound shows the reset takes.
        Scene.Wait(5);
    }

    [Fact]
    public void OpeningShowsStartAndStoredBest()
    {
        // The stand-in starts the last made script first, so the menus start before the managers.
        File.WriteAllText(Prefs, "HighestScore=7\n");
        // Rebuilt because the constructor's frame has already read the empty file; the new scene
        // clears the engine and reads this one.
        Scene = new GameScene(Prefs);
        Assert.True(Scene.StartButton.activeSelf && Scene.InfoText.activeSelf);
        Assert.False(Scene.Menu.activeSelf || Scene.ShipMenu.activeSelf || Scene.BackgroundMenu.activeSelf);
        Assert.Equal("Highest Score: 7", Scene.HighestScoreText.text);
        Assert.Equal(("Ship1", "BackGround1", true), (Scene.ShipRenderer.sprite.name, Scene.BackgroundRenderer.sprite.name, Scene.Music.enabled));
    }

    [Fact]
    public void StartBeginsPlay()
    {
        Click("start");
        Assert.False(Scene.StartButton.activeSelf || Scene.InfoText.activeSelf);
        Assert.True(Scene.GameManager.GamePlaying);
    }

    [Fact]
    public void SteeringFollowsTheTouchInsideTheBand()
    {
        Click("start");
        // Pixel (540, 400) maps to y = (400 / 1920 × 2 - 1) × 5 ≈ -2.917, and two frames bring the
        // ship there.
        Engine.Press(540, 400);
        Scene.Wait(0.04f);
        Assert.Equal(-2.917f, Scene.SpaceShip.transform.position.y, 0.001f);
        Engine.Move(0, 1900);
        Scene.Wait(0.04f);
        // Pixel (0, 1900) maps to about (-2.81, 4.90); the expected values show the ship held to x
        // -2.3125 and y -2.5.
        Assert.Equal((-2.3125f, -2.5f), (Scene.SpaceShip.transform.position.x, Scene.SpaceShip.transform.position.y));
        Engine.Move(1080, 0);
        Scene.Wait(0.04f);
        // Pixel (1080, 0) maps to (2.8125, -5), held to (2.3125, -4.5).
        Assert.Equal((2.3125f, -4.5f), (Scene.SpaceShip.transform.position.x, Scene.SpaceShip.transform.position.y));
    }

    [Fact]
    public void HoldingFiresEveryFifthOfASecond()
    {
        Click("start");
        Engine.Press(540, 0);
        Engine.Frame();
        Bullet_Script Bullet = UnityEngine.Object.FindObjectsOfType<Bullet_Script>().Single();
        // One frame after the press, a bullet sits 0.1 above the ship's y of -4.5.
        Assert.Equal(-4.4f, Bullet.transform.position.y, 0.001f);
        Scene.Wait(0.2f);
        Assert.Equal(2, Scene.Bullets);
        // Ten frames later a second bullet exists and the first has risen 2.6, that is 13 units a
        // second.
        Assert.Equal(-4.4f + 13 * 0.2f, Bullet.transform.position.y, 0.001f);
        Engine.Release();
        Scene.Wait(1);
        Assert.Equal(0, Scene.Bullets);
    }

    [Fact]
    public void MeteorsAppearAtTheTopAndFall()
    {
        Click("start");
        Scene.Wait(0.5f);
        Meteor_Script Meteor = Scene.Meteors.Single();
        // Spawned at y 6, just above the view's top at 5.
        Assert.Equal(6, Meteor.transform.position.y);
        Assert.InRange(Meteor.transform.position.x, -2.3125f, 2.3125f);
        Scene.SpeedManager.Speed = 0.5f;
        Scene.Wait(0.4f);
        // With a speed bonus of 0.5 the meteor falls 3.5 units a second, so 0.4 s takes it from 6
        // to 4.6.
        Assert.Equal(6 - 3.5f * 0.4f, Meteor.transform.position.y, 0.001f);
    }

    [Fact]
    public void ShootingAMeteorScoresAndExplodesIt()
    {
        Click("start");
        // The score is set directly through the static instance; one hit takes it from 9 to 10.
        ScoreManager.Instance.Score = 9;
        Meteor_Script Meteor = NextMeteor(0, -3.2f);
        Engine.Press(540, 0);
        Scene.Wait(0.1f);
        Engine.Release();
        Assert.Equal("Your Score: 10", Scene.ScoreText.text);
        Assert.Equal(0.25f, Scene.SpeedManager.Speed);
        Assert.Same(Meteor.ExplosionSprite, Meteor.SpriteRenderer.sprite);
        Assert.False(Meteor.MeteorBody.activeSelf);
        Assert.True(Meteor.GetComponent<AudioSource>().enabled);
        // The exploded meteor is still present after 1.4 s and gone by 1.5 s, with no further
        // score.
        Scene.Wait(1.4f);
        Assert.Contains(Meteor, Scene.Meteors);
        Scene.Wait(0.1f);
        Assert.DoesNotContain(Meteor, Scene.Meteors);
        Assert.Equal("Your Score: 10", Scene.ScoreText.text);
    }

    [Fact]
    public void LosingAllLivesEndsAndResetsTheRound()
    {
        Color Green = Scene.LivesText.color;
        Click("start");
        ScoreManager.Instance.Score = 4;
        Scene.SpeedManager.Speed = 0.5f;
        HitShip();
        // The meteor that struck is gone; none is left near the ship.
        Assert.DoesNotContain(Scene.Meteors, Meteor => Meteor.transform.position.y < -4);
        Assert.Equal(("Lives: 2", Color.yellow), (Scene.LivesText.text, Scene.LivesText.color));
        HitShip();
        Assert.Equal(("Lives: 1", Color.red), (Scene.LivesText.text, Scene.LivesText.color));
        HitShip();
        Assert.Equal("Lives: 0", Scene.LivesText.text);
        Assert.True(Scene.YouLose.activeSelf);
        Assert.False(Scene.GameManager.GamePlaying);
        Assert.Equal(0, Scene.SpeedManager.Speed);
        // The death sound is on 0.5 s after the last hit, and the round has reset by 5 s.
        Scene.Wait(0.5f);
        Assert.True(Scene.Death.enabled);
        Scene.Wait(4.5f);
        Assert.Equal(("Your Score: 0", "Highest Score: 4", "Lives: 3", Green), (Scene.ScoreText.text, Scene.HighestScoreText.text, Scene.LivesText.text, Scene.LivesText.color));
        Assert.True(Scene.StartButton.activeSelf);
        Assert.False(Scene.YouLose.activeSelf);
        Assert.Equal(4, PlayerPrefs.GetInt("HighestScore"));
    }

    [Fact]
    public void MenuPausesAndResumes()
    {
        // Opening the menu before play hides the start button; continue brings it back without
        // starting.
        Click("menu");
        Assert.False(Scene.StartButton.activeSelf);
        Click("continue");
        Assert.True(Scene.StartButton.activeSelf);
        Assert.False(Scene.GameManager.GamePlaying);
        Click("start");
        Meteor_Script Meteor = NextMeteor(0, 2);
        Click("menu");
        Assert.True(Scene.Menu.activeSelf);
        // A meteor at y 2 stays put while the menu is open and falls again once it closes.
        Scene.Wait(0.2f);
        Assert.Equal(2, Meteor.transform.position.y);
        // Clicking menu again also closes it and resumes play.
        Click("menu");
        Assert.True(Scene.GameManager.GamePlaying);
        Click("menu", "continue");
        Assert.False(Scene.Menu.activeSelf || Scene.StartButton.activeSelf);
        Scene.Wait(0.2f);
        Assert.True(Meteor.transform.position.y < 2);
    }

    [Fact]
    public void MusicChoiceIsRemembered()
    {
        Click("menu", "music");
        Assert.False(Scene.Music.enabled);
        Scene = new GameScene(Prefs);
        Assert.False(Scene.Music.enabled);
        Click("menu", "music");
        Assert.True(Scene.Music.enabled);
    }

    [Fact]
    public void ResetBestLetsTheNextRoundSetIt()
    {
        File.WriteAllText(Prefs, "HighestScore=7\n");
        Scene = new GameScene(Prefs);
        Click("menu", "resetscore");
        Assert.Equal("Highest Score: 0", Scene.HighestScoreText.text);
        // A default of 7 that is not returned shows the key is stored as 0, not removed.
        Assert.Equal(0, PlayerPrefs.GetInt("HighestScore", 7));
        Click("start");
        ScoreManager.Instance.Score = 2;
        LoseRound();
        Assert.Equal("Highest Score: 2", Scene.HighestScoreText.text);
    }

    [Fact]
    public void ShipChoiceIsAppliedAndRemembered()
    {
        Click("menu", "ships");
        Assert.True(Scene.ShipMenu.activeSelf);
        // Ship buttons count from 0, so ship 1 picks the second sprite.
        Click("ship 1");
        Assert.False(Scene.ShipMenu.activeSelf);
        Assert.Equal("Ship2", Scene.ShipRenderer.sprite.name);
        Scene = new GameScene(Prefs);
        Assert.Equal("Ship2", Scene.ShipRenderer.sprite.name);
    }

    [Fact]
    public void BackdropChoiceIsAppliedAndRemembered()
    {
        Click("menu", "backgrounds");
        Assert.True(Scene.BackgroundMenu.activeSelf);
        Click("background 1");
        Assert.False(Scene.BackgroundMenu.activeSelf);
        Assert.Equal("BackGround2", Scene.BackgroundRenderer.sprite.name);
        Scene = new GameScene(Prefs);
        Assert.Equal("BackGround2", Scene.BackgroundRenderer.sprite.name);
        Click("menu", "backgrounds", "background 0");
        Assert.Equal("BackGround1", Scene.BackgroundRenderer.sprite.name);
    }

    [Fact]
    public void XboxLayoutKeepsInfoHidden()
    {
        Click("xbox");
        Assert.True(Scene.XboxUI.activeSelf);
        Click("start");
        // In the Xbox layout the info text stays hidden after a round ends, though the start
        // button returns.
        LoseRound();
        Assert.True(Scene.StartButton.activeSelf);
        Assert.False(Scene.InfoText.activeSelf);
        Click("pc");
        Assert.False(Scene.XboxUI.activeSelf);
    }

    [Fact]
    public void ExitQuits()
    {
        Click("menu", "exit");
        Assert.True(Engine.QuitAsked);
    }

    [Fact]
    public void OnlyAFlyingMeteorInARoundCostsALife()
    {
        Click("start");
        // A meteor already shot and then moved onto the ship costs no life.
        Meteor_Script Shot = NextMeteor(0, -3.2f);
        Engine.Press(540, 0);
        Scene.Wait(0.1f);
        Engine.Release();
        Shot.transform.position = new Vector3(0, -4.5f, 0);
        Scene.Wait(0.1f);
        Assert.Equal("Lives: 3", Scene.LivesText.text);
        // Placed at (2, 0), away from the ship, so the three hits pass it by; moved onto the ship
        // after the round is lost, it changes nothing and is no longer among the active meteors.
        Meteor_Script Late = NextMeteor(2, 0);
        HitShip();
        HitShip();
        HitShip();
        Late.transform.position = new Vector3(0, -4.5f, 0);
        Scene.Wait(0.02f);
        Assert.Equal("Lives: 0", Scene.LivesText.text);
        Assert.DoesNotContain(Late, Scene.Meteors);
    }

    [Fact]
    public void PausedPlaySpawnsNothing()
    {
        Click("start", "menu");
        // Pressing while paused moves nothing, fires nothing and spawns nothing for a second.
        Engine.Press(100, 400);
        Scene.Wait(1);
        Assert.Equal(0, Scene.SpaceShip.transform.position.x);
        Assert.Equal(0, Scene.Bullets);
        Assert.Empty(Scene.Meteors);
    }

    [Fact]
    public void ALowerScoreKeepsTheBest()
    {
        File.WriteAllText(Prefs, "HighestScore=7\n");
        Scene = new GameScene(Prefs);
        Click("start");
        ScoreManager.Instance.Score = 3;
        LoseRound();
        Assert.Equal("Highest Score: 7", Scene.HighestScoreText.text);
        Assert.Equal(7, PlayerPrefs.GetInt("HighestScore"));
    }
}
