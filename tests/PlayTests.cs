/*
 * Drives the scene's movement, camera, trigger and Earth-survival components through the host
 * instead of a device. Axis values, touches and mouse buttons are set on EngineHost before Frame
 * or Run. Contacts and trigger entries are delivered with SendMessage, the way the engine would
 * call the handlers. Each test reads transforms, velocities, text and active flags after single
 * frames or timed runs. The Earth and camera helpers build one shared arrangement, which several
 * tests then push into different outcomes: death, survival, restart and camera switching.
 */
using System;
using System.Linq;
using Cinemachine;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PlayTests : SceneTest
{
    /// <summary>
    /// Tags the object Player, the tag the zone and wall tests rely on to tell it apart from an
    /// untagged Rock or Box.
    /// </summary>
    GameObject Player()
    {
        var p = Child(Root, "Player");
        p.tag = "Player";
        return p;
    }

    /// <summary>
    /// Advances the host by exactly one frame, for checks that must see the effect of a single
    /// update.
    /// </summary>
    static void Frame() => EngineHost.RunFrame();

    /// <summary>
    /// Right and Left set the sign of x velocity, and ResetPos zeroes it. The first jump sets an
    /// upward speed. A second jump while the body is still rising changes nothing. Once the
    /// velocity is zeroed by hand, a jump gives the same speed again, which shows that a jump needs
    /// the body at rest.
    /// </summary>
    [Fact]
    public void BoxButtonsSteerAndJumpOnlyFromRest()
    {
        var body = Add<Rigidbody2D>("Box");
        body.gameObject.AddComponent<CharacterController2D>();
        var box = body.gameObject.AddComponent<Box2DCtr>();
        box.MoveSpeed = 10;
        Play();
        Frame();
        box.Right(); Frame();
        Assert.True(body.velocity.x > 0);
        box.Left(); Frame();
        Assert.True(body.velocity.x < 0);
        box.ResetPos(); Frame();
        Assert.Equal(0, body.velocity.x);
        box.Jump(); Frame();
        float up = body.velocity.y;
        Assert.True(up > 0);
        box.Jump(); Frame();
        Assert.Equal(up, body.velocity.y);
        body.velocity = Vector2.zero;
        box.Jump(); Frame();
        Assert.Equal(up, body.velocity.y);
    }

    /// <summary>
    /// Speed 5 for 1 s puts x at 5. Moving left for 2 s gives 5 − 10 = −5, and SetZero then holds
    /// it there. A jump before any contact does nothing. After a ground contact the jump sets y to
    /// 7, and a repeat jump does not add to it. The test expects a contact made while still rising
    /// at 7 not to re-arm the jump: after zeroing, the jump stays at 0. Only the contact made at
    /// rest allows the next jump.
    /// </summary>
    [Fact]
    public void CubeMovesBySpeedAndJumpsOnlyWhenGrounded()
    {
        var body = Add<Rigidbody>("Cube");
        var cube = body.gameObject.AddComponent<CubeCtrl>();
        cube.MoveSpeed = 5;
        cube.JumpForce = 7;
        var ground = new Collision(Child(Root, "Ground"));
        Play();
        cube.Right(); Run(1);
        Assert.Equal(5, cube.transform.position.x, 3);
        cube.Left(); Run(2);
        Assert.Equal(-5, cube.transform.position.x, 3);
        cube.SetZero(); Run(1);
        Assert.Equal(-5, cube.transform.position.x, 3);
        cube.Jump();
        Assert.Equal(0, body.velocity.y);
        cube.SendMessage("OnCollisionEnter", ground);
        cube.Jump();
        Assert.Equal(7, body.velocity.y);
        cube.Jump();
        Assert.Equal(7, body.velocity.y);
        cube.SendMessage("OnCollisionEnter", ground);
        body.velocity = Vector3.zero;
        cube.Jump();
        Assert.Equal(0, body.velocity.y);
        cube.SendMessage("OnCollisionEnter", ground);
        cube.Jump();
        Assert.Equal(7, body.velocity.y);
    }

    CameraRotate Cam()
    {
        // The MainCamera tag is what Camera.main searches for, so the tag must be set before Play.
        var cam = Add<Camera>("Main Camera");
        cam.tag = "MainCamera";
        return cam.gameObject.AddComponent<CameraRotate>();
    }

    /// <summary>
    /// A touch that only begins leaves the angles alone. Once it moves, pitch 80 is expected to
    /// become 80 − 22 − 1.32 = 56.68, and yaw becomes 1.32 for a Mouse X of 1.
    /// </summary>
    [Fact]
    public void TouchDragTurnsCameraAfterPullingPitchBack()
    {
        var t = Cam().transform;
        t.eulerAngles = new Vector3(80, 0, 0);
        Play();
        EngineHost.SetAxis("Mouse X", 1);
        EngineHost.SetAxis("Mouse Y", 1);
        EngineHost.SetTouches(new Touch { phase = TouchPhase.Began });
        Frame();
        Assert.Equal(new Vector3(80, 0, 0), t.eulerAngles);
        EngineHost.SetTouches(new Touch { phase = TouchPhase.Moved });
        Frame();
        Assert.Equal(80 - 22 - 1.32f, t.eulerAngles.x, 3);
        Assert.Equal(1.32f, t.eulerAngles.y, 3);
    }

    /// <summary>
    /// While ISTest is false, holding button 0 turns nothing. Once ISTest is set, pitch 200 goes to
    /// 288 − 1.32, and Mouse X −1 wraps yaw to 360 − 1.32 = 358.68. After the button is released,
    /// the next frame leaves yaw where it was.
    /// </summary>
    [Fact]
    public void MouseDragTurnsCameraOnlyInTestMode()
    {
        var cam = Cam();
        var t = cam.transform;
        t.eulerAngles = new Vector3(200, 0, 0);
        Play();
        EngineHost.SetAxis("Mouse X", -1);
        EngineHost.SetAxis("Mouse Y", 1);
        EngineHost.SetMouseButton(0, true);
        Frame();
        Assert.Equal(200, t.eulerAngles.x);
        cam.ISTest = true;
        Frame();
        Assert.Equal(288 - 1.32f, t.eulerAngles.x, 3);
        Assert.Equal(360 - 1.32f, t.eulerAngles.y, 3);
        EngineHost.SetMouseButton(0, false);
        Frame();
        Assert.Equal(360 - 1.32f, t.eulerAngles.y, 3);
    }

    /// <summary>
    /// An untagged Rock entering the zone changes nothing. The Player entering shows MetaInfo entry
    /// 1, which Triggerindex selects, plays the zone's clip, activates Ten and records ending 11.
    /// After the text is cleared and the audio stopped, a second entry must leave both alone, which
    /// shows the zone acts only once.
    /// </summary>
    [Fact]
    public void PlayerEnteringZoneGetsNarrationAndEndingOnce()
    {
        NewInfo();
        var meta = Add<MetaTriggerManager>("Meta");
        meta.MetaInfo = new[] { "零", "知晓" };
        meta.MetaText = NewText(Root, "MetaText");
        meta.MetaAudio = NewAudio(Root, "MetaAudio");
        meta.MetaAudio.playOnAwake = false;
        var zone = Add<Test>("Zone");
        zone.Triggerindex = 1;
        zone.Sound = new AudioClip("know");
        zone.Ten = Child(Root, "Ten");
        zone.Ten.SetActive(false);
        var rock = Child(Root, "Rock").AddComponent<Collider2D>();
        var player = Player().AddComponent<Collider2D>();
        Play();
        Frame();
        zone.SendMessage("OnTriggerEnter2D", rock);
        Assert.False(zone.Ten.activeSelf);
        zone.SendMessage("OnTriggerEnter2D", player);
        Assert.Equal("知晓", meta.MetaText.text);
        Assert.True(meta.MetaAudio.isPlaying);
        Assert.Same(zone.Sound, meta.MetaAudio.clip);
        Assert.True(zone.Ten.activeSelf);
        Assert.NotNull(InfoManager.GetInfo.ReadPlotEnd(11));
        meta.MetaText.text = "";
        meta.MetaAudio.Stop();
        zone.SendMessage("OnTriggerEnter2D", player);
        Assert.Equal("", meta.MetaText.text);
        Assert.False(meta.MetaAudio.isPlaying);
    }

    [Fact]
    public void AnythingEnteringExitZoneGoesBackToMenuInLandscape()
    {
        // Any collider is enough here, even an untagged Rock. Scene 5 and portrait mode are set
        // first so that the switch to scene 0 and to LandscapeLeft is a visible change.
        var exit = Add<Test2>("Exit");
        var rock = Child(Root, "Rock").AddComponent<Collider2D>();
        Play();
        Frame();
        SceneManager.LoadSceneAsync(5);
        Screen.orientation = ScreenOrientation.Portrait;
        exit.SendMessage("OnTriggerEnter2D", rock);
        Assert.Equal(0, EngineHost.ActiveScene);
        Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
    }

    [Fact]
    public void WallBumpsGetNextLinesAndFourteenthShowsOutsideThenLeaves()
    {
        // No Box or Main Camera reference is assigned to any component; the objects are only
        // created under these names. The camera starts at z −10 and the box at (3, 4, 0).
        var m = Add<Meta1Manager>("Meta1");
        m.MetaText = NewText(Root, "MetaText");
        m.MetaAudio = NewAudio(Root, "Voice");
        m.MetaAudio.playOnAwake = false;
        m.CtrlButtons = Child(Root, "CtrlButtons");
        var cam = Child(Root, "Main Camera").transform;
        cam.position = new Vector3(0, 0, -10);
        var box = Child(Root, "Box").transform;
        box.position = new Vector3(3, 4, 0);
        var wall = Add<WallMeta>("Wall");
        wall.MetaText = new[] { "墙外", "再见" };
        var bump = new Collision2D(Player());
        Play();
        Frame();
        // Bumps 1 and 2 give the first two lines. The loop adds bumps 3 to 13, and the 13th line
        // also shows CtrlButtons. The 14th bump hides the buttons and parents the camera to Box,
        // moving it to (3, 4, −10), so z is kept. The 15th bump starts timed lines: the first text
        // entry at 2 s, the second at 4 s along with scene 0, then scene 3 at 6 s.
        wall.SendMessage("OnCollisionEnter2D", bump);
        Assert.Equal("哎~哎~哎~", m.MetaText.text);
        Assert.True(m.MetaAudio.isPlaying);
        wall.SendMessage("OnCollisionEnter2D", bump);
        Assert.Equal("你走偏了！！", m.MetaText.text);
        for (int i = 2; i < 13; i++)
        {
            wall.SendMessage("OnCollisionEnter2D", bump);
        }
        Assert.Equal("哎~你就非得要看看这个墙外面是什么嘛？", m.MetaText.text);
        Assert.True(m.CtrlButtons.activeSelf);
        wall.SendMessage("OnCollisionEnter2D", bump);
        Assert.Equal("好，我让你看", m.MetaText.text);
        Assert.Same(box, cam.parent);
        Assert.Equal(new Vector3(3, 4, -10), cam.position);
        Assert.False(m.CtrlButtons.activeSelf);
        wall.SendMessage("OnCollisionEnter2D", bump);
        Run(1.9f);
        Assert.Equal("好，我让你看", m.MetaText.text);
        Run(0.1f);
        Assert.Equal("墙外", m.MetaText.text);
        Run(2);
        Assert.Equal("再见", m.MetaText.text);
        Assert.Equal(0, EngineHost.ActiveScene);
        Run(2);
        Assert.Equal(3, EngineHost.ActiveScene);
    }

    /// <summary>
    /// Health starts full at 10 of 10 and the end panel starts inactive. Joystick is the object the
    /// panel must hide when the game ends. The two death lines are the choices the death text may
    /// pick from.
    /// </summary>
    WarningEarthCtrl Earth(out WarningEarthEndPanel panel)
    {
        NewInfo();
        var earth = Add<WarningEarthCtrl>("Earth");
        earth.MoveSpeed = 5;
        earth.HealthBar = Add<Slider>("Health");
        earth.HealthBar.maxValue = earth.HealthBar.value = 10;
        earth.LifeTimeText = NewText(Root, "LifeTime");
        earth.TargetOBJ = Child(Root, "Target");
        panel = Add<WarningEarthEndPanel>("EndPanel");
        panel.gameObject.SetActive(false);
        earth.EndPanle = panel.gameObject;
        panel.DisObj = new[] { Child(Root, "Joystick") };
        panel.DieInfo = NewText(panel.gameObject, "DieInfo");
        panel.DieInfoText = new[] { "你被砸扁了", "地球没了" };
        return earth;
    }

    /// <summary>
    /// Vertical 1 for 1 s at speed 5 raises y to 5. Horizontal 1 moves z to −5, the mirrored
    /// direction. With ISBack set, the next second moves y to 10 and z back up by 5 to 0.
    /// </summary>
    [Fact]
    public void JoystickMovesEarthMirroredUnlessBackView()
    {
        var earth = Earth(out _);
        Play();
        EngineHost.SetAxis("Vertical", 1);
        EngineHost.SetAxis("Horizontal", 1);
        Run(1);
        Assert.Equal(5, earth.transform.position.y, 3);
        Assert.Equal(-5, earth.transform.position.z, 3);
        earth.ISBack = true;
        Run(1);
        Assert.Equal(10, earth.transform.position.y, 3);
        Assert.Equal(0, earth.transform.position.z, 3);
    }

    /// <summary>
    /// After 2 s, one hit leaves health somewhere between 4 and 9, so the damage varies per hit. Up
    /// to ten more hits must end the game: health reaches 0, Joystick is hidden, and the text is
    /// one death line followed by the failure mark and a survival time of 2. A further second must
    /// not move that time on, and ending 10 must not be recorded.
    /// </summary>
    [Fact]
    public void HitsDrainHealthAndDeathShowsLineAndSurvivalTime()
    {
        var earth = Earth(out var panel);
        Play();
        Run(2);
        earth.LessHearth();
        Assert.InRange(earth.HealthBar.value, 4, 9);
        Assert.False(panel.gameObject.activeSelf);
        for (int i = 0; i < 10 && !panel.gameObject.activeSelf; i++)
        {
            earth.LessHearth();
        }
        Assert.True(panel.gameObject.activeSelf);
        Assert.Equal(0, earth.HealthBar.value);
        Assert.False(panel.DisObj[0].activeSelf);
        Assert.Contains(panel.DieInfoText, l => panel.DieInfo.text == l + "\n[游戏失败]\n存活时间:2");
        Run(1);
        Assert.Equal("存活时间:2", earth.LifeTimeText.text);
        Assert.Null(InfoManager.GetInfo.ReadPlotEnd(10));
    }

    /// <summary>
    /// The 100 s run before scene 7 loads must not count toward survival. Exactly 300 s after Play
    /// the panel is still closed, and it opens on the next frame with the hidden-ending text and
    /// ending 10 recorded.
    /// </summary>
    [Fact]
    public void SurvivingFiveMinutesWinsHiddenEnding()
    {
        Earth(out var panel);
        Run(100);
        SceneManager.LoadSceneAsync(7);
        Play();
        Run(300);
        Assert.False(panel.gameObject.activeSelf);
        Frame();
        Assert.True(panel.gameObject.activeSelf);
        Assert.Equal("恭喜你达成隐藏结局[10]", panel.DieInfo.text);
        Assert.NotNull(InfoManager.GetInfo.ReadPlotEnd(10));
    }

    /// <summary>
    /// Hits repeat until the panel opens. Restart reloads scene 7 and must undo the slowed
    /// timeScale of 0.4. BackToMain goes to scene 0.
    /// </summary>
    [Fact]
    public void EndPanelRestartsInNormalTimeOrGoesBackToMenu()
    {
        var earth = Earth(out var panel);
        Play();
        Frame();
        while (!panel.gameObject.activeSelf)
        {
            earth.LessHearth();
        }
        Time.timeScale = 0.4f;
        panel.Restart();
        Assert.Equal(7, EngineHost.ActiveScene);
        Assert.Equal(1, Time.timeScale);
        panel.BackToMain();
        Assert.Equal(0, EngineHost.ActiveScene);
    }

    /// <summary>
    /// Builds ten virtual cameras on top of the Earth setup. Cameras 8 and 9 are the back views, as
    /// the ISBack assertions show.
    /// </summary>
    CMCameraManager Cams()
    {
        Earth(out _);
        var m = Add<CMCameraManager>("CM");
        m.Cameras = Enumerable.Range(0, 10).Select(i => Add<CinemachineVirtualCamera>("vcam" + i)).ToArray();
        return m;
    }

    /// <summary>
    /// Returns the indices of the active cameras, so that "exactly one active" can be asserted with
    /// Single.
    /// </summary>
    static int[] Active(CMCameraManager m) => Enumerable.Range(0, 10).Where(i => m.Cameras[i].gameObject.activeSelf).ToArray();

    /// <summary>
    /// A requested switch leaves only that camera active. Camera 8 sets ISBack and camera 2 clears
    /// it. At 4.9 s camera 2 still has its preset field of view of 45. By 23.9 s the timer has
    /// switched on its own to exactly one camera, whose field of view is 60, and ISBack matches
    /// whether that index is 8 or more.
    /// </summary>
    [Fact]
    public void CamerasSwitchOnRequestAndTimerLeavingOneActive()
    {
        var m = Cams();
        foreach (var c in m.Cameras)
        {
            c.m_Lens.FieldOfView = 45;
        }
        Play();
        Frame();
        m.ChangeCamera(8);
        Assert.Equal(new[] { 8 }, Active(m));
        Assert.True(WarningEarthCtrl.Earth.ISBack);
        m.ChangeCamera(2);
        Assert.Equal(new[] { 2 }, Active(m));
        Assert.Same(m.Cameras[2], m.NowCamera);
        Assert.False(WarningEarthCtrl.Earth.ISBack);
        Run(4.9f);
        Assert.Equal(45, m.Cameras[2].m_Lens.FieldOfView);
        Run(19);
        int now = Assert.Single(Active(m));
        Assert.Equal(60, m.Cameras[now].m_Lens.FieldOfView);
        Assert.Equal(now >= 8, WarningEarthCtrl.Earth.ISBack);
    }

    /// <summary>
    /// The switch at frame 20 happens while the zoom runs. Over 200 frames the lowest field of view
    /// seen must reach 29 to 30 and the lowest timeScale about 0.4, and by the end both must be
    /// back at 60 or more and at 1.
    /// </summary>
    [Fact]
    public void ZoomSlowsTimeDownToThirtyThenBackToSixty()
    {
        var m = Cams();
        Play();
        Frame();
        m.AutoFieldView();
        float fov = 60, scale = 1;
        for (int i = 0; i < 200; i++)
        {
            if (i == 20)
            {
                m.ChangeCamera(3);
            }
            Frame();
            fov = Math.Min(fov, m.NowCamera.m_Lens.FieldOfView);
            scale = Math.Min(scale, Time.timeScale);
        }
        Assert.InRange(fov, 29, 30);
        Assert.InRange(scale, 0.39f, 0.41f);
        Assert.True(m.NowCamera.m_Lens.FieldOfView >= 60);
        Assert.Equal(1, Time.timeScale);
    }
}
