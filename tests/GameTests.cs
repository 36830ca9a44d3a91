/*
 * Each test rebuilds the scene through Play, advances it in 0.1-second frames, and checks
 * transforms, label texts, platform looks and printed sound lines. Many tests join and then wait
 * once before giving input, so that the new scripts' Start has run. SetTeam writes a player's team
 * directly, and Look reads a platform's material name and MyTime. Listen redirects the console
 * before Play so that the printed sounds can be compared.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

// The stand-in engine's state is static: the tests stay in one class, which runs them one by one.
public class GameTests {
    static Program Play (params string[] commands) {
        Engine.NewScene();
        Program game = new Program();
        game.Do(commands);
        return game;
    }

    static void SetTeam (Program game, int player, int team) {
        // This overrides whatever team the scripts picked for the player.
        game.Players[player].GetComponent<PlayerColor>().mycolor = team;
    }

    static string Look (Program game, int platform) {
        GameObject found = game.Platforms[platform];
        return found.GetComponent<Renderer>().material.name + " " + found.GetComponent<PlatformChanger>().MyTime;
    }

    static StringWriter Listen () {
        StringWriter sounds = new StringWriter();
        Console.SetOut(sounds);
        return sounds;
    }

    [Fact]
    public void AxesTurnTheSceneCameraAndInvertReversesOnlyTheVerticalTurn () {
        // Ten frames at axis 1 add 20 to both angles. With invert on, the next second takes 20 off
        // x, back to 0, while y goes on to 40.
        Program game = Play("axis Horizontal 1", "axis Vertical 1", "wait 1");
        Assert.Equal("(20.0, 20.0, 0.0)", game.SceneCamera.transform.localEulerAngles.ToString());
        game.SceneCamera.GetComponent<CameraControll>().invert = true;
        game.Do("wait 1");
        Assert.Equal("(0.0, 40.0, 0.0)", game.SceneCamera.transform.localEulerAngles.ToString());
    }

    [Fact]
    public void LocalPlayerWalksWhereItFaces () {
        Program game = Play("join", "wait 0.1");
        game.Players[0].transform.Rotate(0f, 90f, 0f);
        // Rotated 90 degrees about y, the input (0.5, 0, 1) becomes (1, 0, -0.5). Ten frames give
        // (6, 0, -3), which is 6 units a second at full input.
        game.Do("axis Vertical 1", "axis Horizontal 0.5", "wait 1");
        Assert.Equal("(6.0, 0.0, -3.0)", game.Players[0].transform.position.ToString());
    }

    [Fact]
    public void JumpLiftsThePlayerOnlyFromTheFloorAndItLandsAgain () {
        // Up at jumpSpeed 8 less gravity 20: 0.6, then 0.4; held on, Jump adds nothing.
        Program game = Play("join", "wait 0.1", "axis Jump 1", "wait 0.2", "axis Jump 0");
        Assert.Equal(1f, game.Players[0].transform.position.y, 3);
        game.Do("wait 5");
        Assert.Equal(0f, game.Players[0].transform.position.y);
    }

    [Fact]
    public void MouseTurnsThePlayerAndPitchesItsCameraWithinLimits () {
        Program game = Play("join", "wait 0.1", "axis Mouse X 2", "axis Mouse Y 1", "wait 0.1");
        Assert.Equal(10f, game.Players[0].transform.localEulerAngles.y, 3);
        Assert.Equal(-12f, game.PlayerCameras[0].localEulerAngles.x, 3);
        game.Do("axis Mouse X 100", "axis Mouse Y 10", "wait 1");
        // Pushing Mouse Y hard each way finds the pitch limits of -80 and 50. The yaw reads 410
        // because the engine never wraps angles.
        Assert.Equal(-80f, game.PlayerCameras[0].localEulerAngles.x);
        Assert.Equal(410f, game.Players[0].transform.localEulerAngles.y);
        game.Do("axis Mouse Y -10", "wait 1");
        Assert.Equal(50f, game.PlayerCameras[0].localEulerAngles.x);
    }

    [Fact]
    public void OnlyTheLocalPlayerMovesAndHidesTheSceneCameraUntilItLeaves () {
        // The first player to join is local: it hides the scene camera and keeps PlayerMove
        // enabled, while the second player has PlayerMove disabled.
        Program game = Play("join", "join", "wait 0.1");
        Assert.False(game.SceneCamera.activeSelf);
        Assert.True(game.Players[0].GetComponent<PlayerMove>().enabled);
        Assert.False(game.Players[1].GetComponent<PlayerMove>().enabled);
        game.Do("leave");
        Assert.True(game.SceneCamera.activeSelf);
    }

    [Fact]
    public void FallenPlayerIsBackAtTheStartPosition () {
        // A player placed at y = -61, far below the floor, is returned to the start position at
        // the origin.
        Program game = Play("join", "wait 0.1", "at 1 3 -61 3", "wait 0.1");
        Assert.Equal("(0.0, 0.0, 0.0)", game.Players[0].transform.position.ToString());
    }

    [Fact]
    public void PlayerJoinsATeamAndTheSideLabelNamesIt () {
        string[] sides = { "Jestes po Żadnej Stronie", "Jestes po Pomaranczowej Stronie", "Jestes po Turkusowej Stronie" };
        Program game = Play("wait 0.1");
        Assert.Equal(sides[0], game.Controller.MyColor.text);
        game.Do("join", "join", "wait 0.2");
        int team = game.Players[0].GetComponent<PlayerColor>().mycolor;
        Assert.InRange(team, 1, 2);
        Assert.Equal(sides[team], game.Controller.MyColor.text);
        // 3 - team swaps teams 1 and 2, so the label must switch to the other side's text.
        SetTeam(game, 0, 3 - team);
        game.Do("wait 0.2");
        Assert.Equal(sides[3 - team], game.Controller.MyColor.text);
    }

    [Fact]
    public void EnteredPlatformTakesTheTeamsColourAndTurnsGreenAfterTenSeconds () {
        StringWriter sounds = Listen();
        Program game = Play("join", "join", "wait 0.1");
        SetTeam(game, 0, 1);
        SetTeam(game, 1, 2);
        // While the player is untagged, entering leaves the platform green.
        game.Players[0].tag = "Untagged";
        game.Do("enter 1 1", "wait 0.1");
        Assert.Equal("green 0", Look(game, 0));
        game.Players[0].tag = "Player";
        // Player 1 (orange) paints platform 1, and player 2 (turquoise) repaints it 2.5 seconds
        // later; the platform then shows MyTime 10.
        game.Do("enter 1 1", "wait 2.5", "enter 2 1", "wait 0.1");
        Assert.Equal("turquoise 10", Look(game, 0));
        game.Do("wait 8.5");
        Assert.StartsWith("turquoise", Look(game, 0));
        // Green returns between 8.6 and 10.6 seconds after the repaint. Orange is left at 1990,
        // ten points below the 2000 that a set restores.
        game.Do("wait 2");
        Assert.Equal("green 0", Look(game, 0));
        Assert.Equal(1990, game.Controller.PointsOrng);
        // The two colour changes give two sounds at volume 0.8, and the return to green gives
        // none.
        Assert.Equal("sound: orange, volume 0.8\nsound: turquoise, volume 0.8\n", sounds.ToString());
    }

    [Fact]
    public void PaintedPlatformCostsTheOtherTeamAPointASecondUntilItGivesASet () {
        Program game = Play("join", "wait 0.1");
        SetTeam(game, 0, 1);
        game.Do("enter 1 1", "wait 2.5");
        // 2.5 seconds of orange have cost turquoise two points.
        Assert.Equal("Points: 1998", game.Controller.Point2.text);
        // With turquoise at 1, its next lost point gives orange a set and puts both scores back to
        // 2000.
        game.Controller.PointsTurks = 1;
        game.Do("wait 1.5");
        Assert.Equal("Sets: 1", game.Controller.Set1.text);
        Assert.Equal(2000, game.Controller.PointsOrng);
        Assert.Equal(2000, game.Controller.PointsTurks);
    }

    [Fact]
    public void OnlyTheServerKeepsScoreAndAClientPlaysAChangeOnce () {
        StringWriter sounds = Listen();
        Program game = Play();
        // Switched off after the scene is built but before anything has run, so from the first
        // frame isServer reads false and this machine acts as a client.
        NetworkServer.active = false;
        game.Do("join", "wait 0.1");
        // Nothing is sent on one machine: the test hands the client the server's colour.
        typeof(PlatformController).GetField("PlatformColor", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(game.Platforms[0].GetComponent<PlatformController>(), 1);
        game.Do("wait 2.5");
        Assert.StartsWith("orange", Look(game, 0));
        Assert.Equal("sound: orange, volume 0.8\n", sounds.ToString());
        // The client shows the colour and plays the sound once, but its point labels read 500,
        // where a host shows 1998 after the same 2.5 seconds.
        Assert.Equal("Points: 500", game.Controller.Point1.text);
        Assert.Equal("Points: 500", game.Controller.Point2.text);
    }

    [Fact]
    public void IntroTextsHideAfterTenSeconds () {
        Program game = Play("wait 9.5");
        Assert.True(game.Controller.text1.enabled);
        game.Do("wait 1");
        Assert.False(game.Controller.text1.enabled || game.Controller.text2.enabled || game.Controller.text3.enabled);
    }
}
