/*
 * Checks the back menu, commentary and rating dialogs in a headless scene. Each test builds its
 * objects with the SceneTest helpers, starts the scene with Play, then calls the components'
 * public methods directly, using Run to let timed steps pass. Assertions read on-screen text,
 * active flags, Time.timeScale, Advertisement.ShownCount and the counters and scene index that
 * EngineHost exposes, checking each step before the next. Ask is the menu's opening prompt, and
 * Unlock is the line that closes the rating speech.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class DialogTests : SceneTest
{
    const string Ask = "你确定要返回主菜单嘛？\n(游戏进度无法保存哦)";
    const string Unlock = "好啦，你可以去开始我的新游戏了";

    /// <summary>
    /// Builds the menu and its Enought child inactive, then calls Play. Because the menu starts
    /// inactive, a test's later SetActive(true) is the moment the menu opens, and the tests expect
    /// that step to stop time and silence TypeFx. The text starts as Ask so that Close can be shown
    /// to restore it.
    /// </summary>
    BackMenu NewBackMenu()
    {
        var logic = Add<LogicManager>("LogicManager");
        Add<SoundFXManager>("SoundFXManager").BtnFX = NewAudio(logic.gameObject, "BtnFX");
        Add<AD>("AD");
        var menu = Add<BackMenu>("BackMenu");
        menu.Music = NewAudio(Root, "Music");
        menu.TypeFx = NewAudio(Root, "TypeFx");
        menu.BackText = NewText(menu.gameObject, "BackText");
        menu.BackText.text = Ask;
        menu.Enought = Child(Root, "Enought");
        menu.Enought.SetActive(false);
        menu.gameObject.SetActive(false);
        Play();
        return menu;
    }

    /// <summary>
    /// Writes an empty Info.txt before NewInfo, so the info state never carries anything over from
    /// another test. The Start text is created here only so the last test can read the message the
    /// speech writes into it. Run(0.1f) lets the start-up frames pass before the panel is used.
    /// MetaText has three lines: the first and last are checked by name, and the middle one is
    /// checked only by when it appears.
    /// </summary>
    TakeScore NewTakeScore()
    {
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "Info.txt"), "");
        NewInfo();
        NewText(Root, "Start");
        var rate = Add<TakeScore>("TakeScore");
        rate.TakeScorePanel = Child(Root, "TakeScorePanel");
        rate.TakeScorePanel.SetActive(false);
        rate.MetaInfo = NewText(rate.TakeScorePanel, "MetaInfo");
        rate.ScoreInputField = Child(rate.TakeScorePanel, "Score").AddComponent<InputField>();
        Child(rate.TakeScorePanel, "Determine");
        rate.MetaAudio = NewAudio(rate.TakeScorePanel, "MetaAudio");
        rate.MetaClip = new[] { new AudioClip("a"), new AudioClip("b") };
        rate.MetaText = new[] { "咳咳", "line", Unlock };
        rate.ScoreText = new[] { "mid" };
        rate.BestScoreText = new[] { "best" };
        Play();
        Run(0.1f);
        return rate;
    }

    /// <summary>
    /// Enters the score and then confirms it, the same two steps a player takes, so every rating
    /// goes through MakeSureScore.
    /// </summary>
    static void Rate(TakeScore rate, string score)
    {
        rate.TestScore(score);
        rate.MakeSureScore();
    }

    /// <summary>
    /// Opening the menu freezes time. Two presses give the second reply. Close must reset FakeNum,
    /// restore Ask and set timeScale back to 1, and it restarts TypeFx only while IsTypeDown is
    /// false. Scene 3 is loaded first so that BackMainMenu's switch to scene 0 is a visible change.
    /// </summary>
    [Fact]
    public void BackMenuFreezesWhileOpenRepliesInOrderAndCloseResets()
    {
        var menu = NewBackMenu();
        SceneManager.LoadSceneAsync(3);
        menu.gameObject.SetActive(true);
        Assert.Equal(0, Time.timeScale);
        Assert.False(menu.TypeFx.isPlaying);
        menu.Fake();
        menu.Fake();
        Assert.Equal("都跟你说了\n点左边的\n还点中间的\n干啥玩意", menu.BackText.text);
        menu.Close();
        Assert.Equal((0, Ask, 1f), (menu.FakeNum, menu.BackText.text, Time.timeScale));
        Assert.False(menu.gameObject.activeSelf);
        Assert.True(menu.TypeFx.isPlaying);

        menu.gameObject.SetActive(true);
        menu.Fake();
        Assert.Equal("点最左边的确定\n你点中间的干啥玩意\n想好了啊\n返回的话\n游戏进度可没法保存啊", menu.BackText.text);
        LogicManager.LogicManagerIns.IsTypeDown = true;
        menu.Close();
        Assert.False(menu.TypeFx.isPlaying);

        menu.gameObject.SetActive(true);
        menu.BackMainMenu();
        Assert.Equal((0, 1f), (EngineHost.ActiveScene, Time.timeScale));
    }

    /// <summary>
    /// Setting FakeNum jumps the press counter. Two presses from 59 show one ad and do not vibrate.
    /// Two more presses give the first vibration. Single presses from 86 and from 2018 add two more
    /// ads and a second vibration. The press from 2029 stops time, and the next one loads scene 8
    /// with timeScale back at 1.
    /// </summary>
    [Fact]
    public void BackMenuShowsAdsVibratesAndPress2030LoadsScene8()
    {
        var menu = NewBackMenu();
        menu.gameObject.SetActive(true);
        int ads = Advertisement.ShownCount;
        menu.FakeNum = 59;
        menu.Fake();
        menu.Fake();
        Assert.Equal(ads + 1, Advertisement.ShownCount);
        Assert.Equal(0, EngineHost.VibrateCount);
        menu.Fake();
        menu.Fake();
        Assert.Equal(1, EngineHost.VibrateCount);
        menu.FakeNum = 86;
        menu.Fake();
        menu.FakeNum = 2018;
        menu.Fake();
        Assert.Equal(ads + 3, Advertisement.ShownCount);
        Assert.Equal(2, EngineHost.VibrateCount);
        menu.FakeNum = 2029;
        menu.Fake();
        Assert.Equal(0, Time.timeScale);
        menu.Fake();
        Assert.Equal((8, 1f), (EngineHost.ActiveScene, Time.timeScale));
    }

    /// <summary>
    /// Each row jumps the counter to press and makes one Fake call, so the reply shown is the one
    /// that follows that count. The 2005 row expects the opening prompt again.
    /// </summary>
    [Theory]
    [InlineData(14, "我看你还能按多少下")]
    [InlineData(15, "你已经按了15下")]
    [InlineData(20, "你怕是有毒...")]
    [InlineData(99, "你已经按了99下")]
    [InlineData(102, "你看看你都按了102下了，停一下吧！")]
    [InlineData(499, "你累不累啊\n你按了499下")]
    [InlineData(500, "小伙子很有耐心啊...")]
    [InlineData(999, "你看你都按了这么多下了↓\n999")]
    [InlineData(1499, "不要再按了\n1499\n再按下去\n系统会错误的！")]
    [InlineData(1999, "[系统错误]\n1999")]
    [InlineData(2005, Ask)]
    public void BackMenuReplyForPress(int press, string reply)
    {
        var menu = NewBackMenu();
        menu.gameObject.SetActive(true);
        menu.FakeNum = press;
        menu.Fake();
        Assert.Equal(reply, menu.BackText.text);
    }

    /// <summary>
    /// The loop makes ten calls against nine entries. The entry shown is Min(i, 8): for example, i
    /// = 9 still shows m8 and u8. The ad count rises once, at the eighth call (i = 7), and stays
    /// there. Ending 12 is recorded from the ninth call (i = 8) onward.
    /// </summary>
    [Fact]
    public void CommentaryShowsEntryPairsWithAnAdAtTheEighthAndEnding12AtTheLast()
    {
        var info = NewInfo();
        Add<AD>("AD");
        var cheats = Add<Cheats>("Cheats");
        cheats.CheatsPanel = Child(Root, "CheatsPanel");
        cheats.MetaText = NewText(cheats.CheatsPanel, "MetaText");
        cheats.UpdateText = NewText(cheats.CheatsPanel, "UpdateText");
        cheats.MetaTextinfo = Enumerable.Range(0, 9).Select(i => "m" + i).ToArray();
        cheats.UpdateTextinfo = Enumerable.Range(0, 9).Select(i => "u" + i).ToArray();
        Play();
        Run(0.1f);
        Assert.False(cheats.CheatsPanel.activeSelf);
        Click(cheats);
        Assert.True(cheats.CheatsPanel.activeSelf);
        int ads = Advertisement.ShownCount;
        for (int i = 0; i < 10; i++)
        {
            cheats.UpdateChetaMetaText();
            int shown = System.Math.Min(i, 8);
            Assert.Equal(("m" + shown, "u" + shown), (cheats.MetaText.text, cheats.UpdateText.text));
            Assert.Equal(ads + (i >= 7 ? 1 : 0), Advertisement.ShownCount);
            Assert.Equal(i >= 8, info.ReadPlotEnd(12) != null);
        }
        cheats.CloseCheatsPanel();
        Assert.False(cheats.CheatsPanel.activeSelf);
    }

    [Fact]
    public void RatingPanelSilencesMusicWhileOpenAndAnswersTheScore()
    {
        var rate = NewTakeScore();
        // Music is looked up by name because the setup does not keep a reference to it. The test
        // expects it to be playing before the panel opens.
        var music = GameObject.Find("Music").GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        Click(rate);
        Assert.True(rate.TakeScorePanel.activeSelf);
        Assert.False(music.isPlaying);
        Rate(rate, "70");
        Assert.Equal("mid", rate.MetaInfo.text);
        rate.PanelONOFF(false);
        Assert.False(rate.TakeScorePanel.activeSelf);
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void EmptyScoreIsIgnored()
    {
        var rate = NewTakeScore();
        Click(rate);
        // The score of 90 gives the best reply first. The empty score that follows must leave that
        // text unchanged, so the reply still reads best.
        rate.TestScore("90");
        Rate(rate, "");
        Assert.Equal("best", rate.MetaInfo.text);
    }

    /// <summary>
    /// The rows sit on both sides of each boundary: 59 and 60, 84 and 85. Only a score of 100 opens
    /// a URL, and the last assertion checks that a URL is opened for 100 and for no other score.
    /// </summary>
    [Theory]
    [InlineData("59", "什么？？就59分\n这么低？\n我再给你一次机会好好想想")]
    [InlineData("60", "mid")]
    [InlineData("84", "mid")]
    [InlineData("85", "best")]
    [InlineData("100", "哈哈哈100分\n你不妨也去TapTap上给我评个满分吧！！")]
    public void RatingReplyForScore(string score, string reply)
    {
        var rate = NewTakeScore();
        Click(rate);
        Rate(rate, score);
        Assert.Equal(reply, rate.MetaInfo.text);
        Assert.Equal(score == "100", EngineHost.LastOpenedURL != null);
    }

    /// <summary>
    /// Each of the first four scores of 30 gets a sterner reply. The fifth starts the speech and
    /// removes the Score and Determine objects, so Find returns null for both. The first line stays
    /// for more than 2.4 s and is replaced by 2.6 s. ToiletInfo.txt appears only when the Unlock
    /// line is shown, about 2.5 s later, and at the same moment the Start button text changes.
    /// </summary>
    [Fact]
    public void FifthLowScoreStartsTheClosingSpeechThatUnlocksTheRealToilet()
    {
        var rate = NewTakeScore();
        var toilet = Path.Combine(Application.persistentDataPath, "ToiletInfo.txt");
        Click(rate);
        var replies = new[] { "什么？？就30分\n这么低？\n我再给你一次机会好好想想", "。。。。。\n你是故意的嘛\n我再给你一次机会好好想想", "难道这个游戏就这么糟糕吗？\n你再好好想想", "我最后给你一次机会\n你好好想想！！！" };
        foreach (var reply in replies)
        {
            Rate(rate, "30");
            Assert.Equal(reply, rate.MetaInfo.text);
        }
        Rate(rate, "30");
        Assert.Equal("咳咳", rate.MetaInfo.text);
        Assert.Null(GameObject.Find("Score"));
        Assert.Null(GameObject.Find("Determine"));
        Run(2.4f);
        Assert.Equal("咳咳", rate.MetaInfo.text);
        Run(0.2f);
        Assert.Equal("line", rate.MetaInfo.text);
        Assert.False(File.Exists(toilet));
        Run(2.5f);
        Assert.Equal(Unlock, rate.MetaInfo.text);
        Assert.True(File.Exists(toilet));
        Assert.Equal("[开始真正的厕锁游戏]", GameObject.Find("Start").GetComponent<Text>().text);
    }
}
