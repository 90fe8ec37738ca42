/*
 * Tests for recording endings and showing them as trophies. Each test builds a scene from
 * InfoManager, EndPlotWall, AwardPanel and ENDPlotAward objects, plays it, and then checks two
 * things: the files written to the test's own data folder and the texts the widgets show.
 * Second-launch tests reset the engine and build a new InfoManager, which must read back what the
 * first one saved.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EndingTests : SceneTest
{
    /// <summary>
    /// Today's date as the records are expected to store it, without zero padding, for example
    /// 2024年6月5日.
    /// </summary>
    static string Today => DateTime.Today.Year + "年" + DateTime.Today.Month + "月" + DateTime.Today.Day + "日";

    /// <summary>
    /// Builds an inactive Award template with its two text fields set and registers it under the
    /// name "Award" as the prefab the wall's trophies are made from.
    /// </summary>
    static void RegisterAward()
    {
        var award = new GameObject("Award");
        award.SetActive(false);
        var trophy = award.AddComponent<ENDPlotAward>();
        trophy.EndNum = NewText(award, "EndNum");
        trophy.EndName = NewText(award, "EndName");
        EngineHost.RegisterPrefab("Award", award);
    }

    [Fact]
    public void EndingsWallShowsOneTrophyPerRecordedEndingAndItsDetailsOnClick()
    {
        RegisterAward();
        var info = NewInfo();
        var wall = Add<EndPlotWall>("EndPlotWall");
        wall.Content = Child(wall.gameObject, "Content").transform;
        var panel = Add<AwardPanel>("AwardPanel");
        panel.AwardName = NewText(panel.gameObject, "Name");
        panel.AwardNum = NewText(panel.gameObject, "Num");
        panel.AwardTime = NewText(panel.gameObject, "Time");
        panel.gameObject.SetActive(false);
        wall.AwardPanel = panel;
        Play();
        // The wall must hide itself on start; the test opens it later as a player would.
        Assert.False(wall.gameObject.activeSelf);

        info.AddPlotEnd(3);
        info.AddPlotEnd(11);
        // Recording ending 3 a second time must not add a line, so only two non-empty lines are
        // expected below, and ending 3 keeps its number and today's date.
        info.AddPlotEnd(3);
        Assert.Equal(new[] { "3", Today }, info.ReadPlotEnd(3));
        Assert.Equal(2, Array.FindAll(info.ReadAllPlotEnd(), l => l != "").Length);

        wall.gameObject.SetActive(true);
        // Closing and reopening the wall must rebuild its trophies, not add to them, so there are
        // still 2 children rather than 4.
        wall.gameObject.SetActive(false);
        wall.gameObject.SetActive(true);
        Assert.Equal(2, wall.Content.childCount);
        // Child 1 is ending 11, so trophies follow the order of the ending numbers.
        var last = wall.Content.GetChild(1).GetComponent<ENDPlotAward>();
        Assert.Equal("逃出厕所", last.EndName.text);

        Click(last);
        Assert.True(panel.gameObject.activeSelf);
        Assert.Equal(new[] { "逃出厕所", "最终结局[11]", Today }, new[] { panel.AwardName.text, panel.AwardNum.text, panel.AwardTime.text });
    }

    [Fact]
    public void FirstLaunchShowsTheFirstStartPanelWithMusicOffForFifteenSeconds()
    {
        var info = NewInfo();
        Play();
        // The first launch writes one line per possible ending.
        Assert.Equal(info.EndPlotNum, File.ReadAllLines(Path.Combine(Application.persistentDataPath, "Info.txt")).Length);
        Assert.True(info.OnePanel.activeSelf);
        Assert.False(info.Muisc.activeSelf);
        // The first-start panel stays up at 14.9 seconds and is gone by 15.1, when the music
        // starts.
        Run(14.9f);
        Assert.True(info.OnePanel.activeSelf);
        Run(0.2f);
        Assert.False(info.OnePanel.activeSelf);
        Assert.True(info.Muisc.GetComponent<AudioSource>().isPlaying);

        // The files written above survive the reset, so this InfoManager must find the info file,
        // leave the panel hidden and turn the music on.
        EngineHost.Reset();
        var again = new GameObject("Scene");
        again.SetActive(false);
        var later = Child(again, "InfoManager").AddComponent<InfoManager>();
        later.OnePanel = Child(again, "OnePanel");
        later.OnePanel.SetActive(false);
        later.Muisc = Child(again, "Music");
        again.SetActive(true);
        Run(1);
        Assert.False(later.OnePanel.activeSelf);
        Assert.True(later.Muisc.activeSelf);
    }

    [Fact]
    public void RealToiletUnlockRelabelsStartAndIsReadOnTheNextLaunch()
    {
        var info = NewInfo();
        var start = NewText(Root, "Start");
        Play();
        Assert.False(info.ISReallToilet);
        info.CreateReallToilet();
        Assert.True(info.ISReallToilet);
        Assert.Equal("[开始真正的厕锁游戏]", start.text);
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "ToiletInfo.txt")));

        EngineHost.Reset();
        var again = new GameObject("InfoManager");
        again.SetActive(false);
        var later = again.AddComponent<InfoManager>();
        again.SetActive(true);
        Assert.True(later.ISReallToilet);
    }

    [Fact]
    public void EachEndingIsWrittenAndReadOnItsOwnLine()
    {
        var info = NewInfo();
        Play();
        // Ending n is stored on line n − 1, so ending 15 is at index 14; ending 2, which was never
        // recorded, and ending 0, which is out of range, both read as null.
        info.AddPlotEnd(1);
        info.AddPlotEnd(15);
        var lines = info.ReadAllPlotEnd();
        Assert.StartsWith("1,", lines[0]);
        Assert.StartsWith("15,", lines[14]);
        Assert.Equal("1", info.ReadPlotEnd(1)[0]);
        Assert.Equal("15", info.ReadPlotEnd(15)[0]);
        Assert.Null(info.ReadPlotEnd(2));
        Assert.Null(info.ReadPlotEnd(0));
    }

    /// <summary>
    /// Endings 11 and 15 share a title, and 16 gets a plain prefix with an empty title; the date
    /// argument does not affect the texts checked here.
    /// </summary>
    [Theory]
    [InlineData(1, "结局[1]", "无尽厕锁")]
    [InlineData(9, "隐藏结局[9]", "流浪地球")]
    [InlineData(11, "最终结局[11]", "逃出厕所")]
    [InlineData(12, "广告结局[12]", "看个广告")]
    [InlineData(15, "最终结局[15]", "逃出厕所")]
    [InlineData(16, "结局[16]", "")]
    public void TrophyTitlesFollowTheEndingNumber(int num, string number, string title)
    {
        var trophy = Add<ENDPlotAward>("Award");
        trophy.EndNum = NewText(trophy.gameObject, "EndNum");
        trophy.EndName = NewText(trophy.gameObject, "EndName");
        Play();
        trophy.UpdateAward(num, "2024年6月5日");
        Assert.Equal(number, trophy.EndNum.text);
        Assert.Equal(title, trophy.EndName.text);
    }
}
