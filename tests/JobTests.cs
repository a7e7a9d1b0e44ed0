/*
 * xUnit tests drive Host as the console program does: Load builds a scene, Run feeds input words
 * and runs frames, and the asserts read transforms, video players, the icon, the cursor and the
 * console. Find, Video and Clip look objects up by name. All tests share static engine state
 * (scene objects, Input, Cursor, Physics flags), so each test reloads its scene and resets any
 * static value it checks.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

// The tests share the engine's static state, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads a scene anew and runs it through the example's host part, as the program does.
public class JobTests
{
    static Transform Find(string name)
    {
        return GameObject.Find(name).transform;
    }

    static VideoPlayer Video(string name)
    {
        return GameObject.Find(name).GetComponent<VideoPlayer>();
    }

    static string Clip(string name)
    {
        return Path.GetFileName(Video(name).url);
    }

    [Fact]
    public void StartButtonHoversAndClickLoadsTheTour()
    {
        // The stub's Debug.Log writes to the console, so capturing it gives the logged lines.
        // Output is restored before the asserts.
        TextWriter stdout = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        // It starts false so that the assert after "hover" shows the hover turned it on.
        Physics.queriesHitTriggers = false;
        Host.Load(0);
        Host.Run("hover");
        Assert.True(Physics.queriesHitTriggers);
        Assert.Equal("(1.10, 1.10, 1.10)", Find("Start").localScale.ToString());
        Host.Run("leave");
        Assert.Equal("(1.00, 1.00, 1.00)", Find("Start").localScale.ToString());
        // Hover and click on one line: pointerOver is set before the click check, the button loads
        // scene 1, and Frame rebuilds it as the tour.
        Host.Run("hover click");
        Console.SetOut(stdout);
        Assert.Equal(new[] { "Hover", "Not Hover", "Hover", "Click" }, log.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Null(GameObject.Find("Propeller"));
        Assert.NotNull(GameObject.Find("Player"));
    }

    [Fact]
    public void InstructionsShowUntilTheFirstClick()
    {
        Host.Load(1);
        Host.Run("w");
        Assert.NotNull(GameObject.Find("Instructions"));
        Host.Run("click");
        Assert.Null(GameObject.Find("Instructions"));
    }

    [Fact]
    public void KeysWalkAlongTheWayTheBodyFaces()
    {
        Host.Load(1);
        // Ten frames of w + d move 0.3 per frame on each axis, from (0,1,0) to (3,1,3). One frame
        // of a + s then takes back 0.3 on each.
        Host.Run("w d *10");
        Assert.Equal("(3.00, 1.00, 3.00)", Find("Player").position.ToString());
        Host.Run("a s");
        Assert.Equal("(2.70, 1.00, 2.70)", Find("Player").position.ToString());
        Host.Run("mx=45");
        Host.Run("w");
        // After the turn, w moves 0.3 along +x and none along z, so the body then faces +x.
        Assert.Equal("(3.00, 1.00, 2.70)", Find("Player").position.ToString());
    }

    [Fact]
    public void MouseTurnsCameraAndBodyAndPitchIsAppliedOnlyInsideTheLimit()
    {
        Host.Load(1);
        // With hSpeed 3, mx=10 gives the 30° turn asserted below.
        GameObject.Find("Main Camera").GetComponent<RotateCamera>().hSpeed = 3f;
        Host.Run("mx=10 my=-20");
        Assert.Equal(30f, Find("Player").eulerAngles.y, 3);
        // According to these asserts, my = −20 gives pitch 40. The second line would reach 80, so
        // only the yaw moves (to 60), and my = 5 then takes the pitch down 10 to 30.
        Assert.Equal("(40.00, 30.00, 0.00)", Find("Main Camera").eulerAngles.ToString());
        Host.Run("mx=10 my=-20");
        Assert.Equal("(40.00, 60.00, 0.00)", Find("Main Camera").eulerAngles.ToString());
        Host.Run("my=5");
        Assert.Equal(30f, Find("Main Camera").eulerAngles.x, 3);
    }

    [Fact]
    public void EscapeFreesTheCursorAndTheNextClickLocksIt()
    {
        // The cursor is static, so earlier tests may have changed it.
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
        Host.Load(1);
        Host.Run("");
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.False(Cursor.visible);
        Host.Run("esc");
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.True(Cursor.visible);
        Host.Run("click");
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.False(Cursor.visible);
    }

    [Fact]
    public void CameraStaysAboveThePlayer()
    {
        Host.Load(1);
        Host.Run("w d *5");
        // Five frames put the player at (1.5, 1, 1.5), and the camera sits 1.5 above it.
        Assert.Equal("(1.50, 2.50, 1.50)", Find("Main Camera").position.ToString());
    }

    [Theory]
    [InlineData("Guide")]
    [InlineData("Guide D")]
    public void GuideWalksJumpsOrStopsByDistanceToThePlayer(string name)
    {
        Host.Load(1);
        Transform guide = Find(name);
        Rigidbody body = GameObject.Find(name).GetComponent<Rigidbody>();
        // Eight units ahead of the player at the origin, the guide turns to face −z and walks. At
        // 4.5 it stops, and at 11 it is moved to (−5.5, 2.6, 0).
        guide.position = new Vector3(0f, 2.6f, 8f);
        Host.Run("");
        Assert.Equal(180f, guide.eulerAngles.y, 3);
        Assert.True(Vector3.Distance(new Vector3(0f, -1.47f, -7.35f), body.velocity) < 0.01f);
        Host.Run("");
        Assert.Equal(2.6f, guide.position.y, 3);
        guide.position = new Vector3(0f, 2.6f, 4.5f);
        Host.Run("");
        Assert.Equal("(0.00, 0.00, 0.00)", body.velocity.ToString());
        guide.position = new Vector3(0f, 0f, 11f);
        Host.Run("");
        Assert.Equal("(-5.50, 2.60, 0.00)", guide.position.ToString());
    }

    [Fact]
    public void FirstGuidePlaysItsOpeningClipOnTheFirstClickThenTheRoomsClip()
    {
        Host.Load(1);
        Host.Run("");
        Assert.Null(Video("Guide").url);
        Assert.False(Video("Guide").isPlaying);
        Host.Run("click");
        Assert.Equal(Path.Combine(Application.streamingAssetsPath, "okolice_szkoly.mp4"), Video("Guide").url);
        Assert.True(Video("Guide").isPlaying);
        // z 40 lies inside Biblioteka (z 36 to 44), with the guide beside the player. The later
        // click keeps that clip.
        Find("Player").position = new Vector3(0f, 1f, 40f);
        Find("Guide").position = new Vector3(-3f, 2.6f, 40f);
        Host.Run("");
        Assert.Equal("biblioteka.mp4", Clip("Guide"));
        Assert.True(Video("Guide").isPlaying);
        Host.Run("click");
        Assert.Equal("biblioteka.mp4", Clip("Guide"));
    }

    [Fact]
    public void SecondGuideSwitchesToTheRoomsClipOnlyWhenItDiffers()
    {
        Host.Load(1);
        Host.Run("");
        Assert.Equal("difficulties.mp4", Clip("Guide D"));
        Assert.True(Video("Guide D").isPlaying);
        // z 30 is inside IT Classroom. Two frames pass before the clip is asserted, and a paused
        // clip stays paused on the next frame.
        Find("Player").position = new Vector3(0f, 1f, 30f);
        Find("Guide D").position = new Vector3(3f, 2.6f, 30f);
        Host.Run("*2");
        Assert.Equal("mem3.mp4", Clip("Guide D"));
        Assert.True(Video("Guide D").isPlaying);
        Video("Guide D").Pause();
        Host.Run("");
        Assert.True(Video("Guide D").isPaused);
    }

    [Fact]
    public void AimingAtAGuideShowsItsStateAndAClickPausesOrResumesAStartedClip()
    {
        Host.Load(1);
        Image icon = GameObject.Find("Icon").GetComponent<Image>();
        VideoPlayer video = Video("Guide");
        // The first click starts the opening clip. mx=−45 turns the view so the aim ray finds the
        // guide at x = −3.
        Host.Run("click");
        Host.Run("mx=-45");
        Assert.Equal("pause", icon.sprite.name);
        Assert.Equal(90, icon.color.a);
        Host.Run("click");
        Assert.True(video.isPaused);
        Host.Run("");
        Assert.Equal("play", icon.sprite.name);
        Host.Run("click");
        Assert.True(video.isPlaying);
        // After Stop the clip is neither playing nor paused, so the click leaves it that way and
        // the icon shows "load".
        video.Stop();
        Host.Run("click");
        Assert.False(video.isPlaying || video.isPaused);
        Assert.Equal("load", icon.sprite.name);
        Assert.Equal("(2.50, 2.50, 1.00)", icon.rectTransform.localScale.ToString());
        // Turning back off the guide hides the icon.
        Host.Run("mx=45");
        Assert.Equal(0, icon.color.a);
    }

    [Fact]
    public void RoomFlagTurnsOnForThePlayerOnlyAndStaysOn()
    {
        Host.Load(1);
        CheckForPlayerInRoom classroom = GameObject.Find("Generic Classroom").GetComponent<CheckForPlayerInRoom>();
        // At half depth the room spans z 18 to 22 instead of 16 to 24. The player's box at z 16 to
        // 17 misses it, while Guide D at z 19 is inside, so the false flag shows that only the
        // player counts and that the scale is honoured.
        Find("Generic Classroom").localScale = new Vector3(1f, 1f, 0.5f);
        Find("Player").position = new Vector3(0f, 1f, 16.5f);
        Find("Guide D").position = new Vector3(3f, 2.6f, 19f);
        Host.Run("");
        Assert.False(classroom.isPlayerIn);
        // Ten frames of w move 3, to z 19.5, inside the room.
        Host.Run("w *10");
        Assert.True(classroom.isPlayerIn);
        // Twenty frames of s move 6 back, to 13.5, outside the room, yet the flag stays on.
        Host.Run("s *20");
        Assert.True(classroom.isPlayerIn);
    }

    [Fact]
    public void PropellerSpinsAboutItsUpAxis()
    {
        Host.Load(0);
        // Four frames give 200°, which is 50 per frame, or 500°/s at 0.1 s a frame.
        Host.Run("*4");
        Assert.Equal("(0.00, 200.00, 0.00)", Find("Propeller").eulerAngles.ToString());
    }
}
