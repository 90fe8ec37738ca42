/*
 * Covers the room-choice flow, fading panels, the egg video and the item inventory. Rooms and the
 * Item template are built as inactive objects and registered with EngineHost.RegisterPrefab, so
 * Resources.Load<GameObject> can hand them to the managers when a choice needs a new room or item.
 * Panels fade through a CanvasGroup, and the tests check alpha at fixed times. Item state is
 * expected to survive EngineHost.Reset, so a rebuilt scene finds the earlier inventory. Choice and
 * item codes are strings that the managers parse.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

public class ToiletTests : SceneTest
{
    /// <summary>
    /// Gives the panel the CanvasGroup it fades through. Speed 2 means the alpha changes by 0.4 in
    /// 0.2 s. The panel starts inactive, so Open is what shows it.
    /// </summary>
    static T Panel<T>(GameObject root, string name) where T : FadePanle
    {
        var panel = Child(root, name).AddComponent<T>();
        panel.gameObject.AddComponent<CanvasGroup>();
        panel.speed = 2;
        panel.gameObject.SetActive(false);
        return panel;
    }

    static ItemManager NewItems(GameObject root)
    {
        // The Item template stays inactive and is registered as a prefab under the name Item.
        // Copies of it are what appear in Content.
        var prefab = new GameObject("Item");
        prefab.SetActive(false);
        var item = prefab.AddComponent<Item>();
        item.ItemNameText = NewText(prefab, "Name");
        item.ItemAmountText = NewText(prefab, "Amount");
        item.ItemUseText = NewText(prefab, "Use");
        EngineHost.RegisterPrefab("Item", prefab);
        var attributes = Child(root, "Attributes").AddComponent<AttributesManager>();
        attributes.HealthText = NewText(attributes.gameObject, "Health");
        attributes.MindText = NewText(attributes.gameObject, "Mind");
        var items = Child(root, "ItemManager").AddComponent<ItemManager>();
        items.ItemView = Panel<ItemPanle>(root, "ItemView").gameObject;
        items.Content = Child(items.ItemView, "Content").transform;
        items.GetItemPanle = Panel<GetItemInfoPanle>(root, "GetItemPanle").gameObject;
        items.Get_ItemNameText = NewText(items.GetItemPanle, "Name");
        return items;
    }

    static Room BuildRoom(GameObject go, params (ChoseType type, string code)[] choices)
    {
        var room = go.AddComponent<Room>();
        room.Choses = new Chose[choices.Length];
        room.ChoseInfo = new string[choices.Length];
        room.ChoseTypes = new ChoseType[choices.Length];
        for (int i = 0; i < choices.Length; i++)
        {
            room.Choses[i] = Child(go, "Chose" + i).AddComponent<Chose>();
            room.Choses[i].ChoseText = NewText(room.Choses[i].gameObject, "Text");
            room.Choses[i].ChoseCode = choices[i].code;
            // ChoiceInfo is set to the object name plus the index, for example Room2-0. Tests read
            // it from the shown choice text to tell which room a choice belongs to.
            room.ChoseInfo[i] = go.name + "-" + i;
            room.ChoseTypes[i] = choices[i].type;
        }
        return room;
    }

    static void RegisterRoom(string path, params (ChoseType, string)[] choices)
    {
        // The room stays inactive and is registered under its path, so a choice code of that path
        // can load it as a new room.
        var go = new GameObject(path);
        go.SetActive(false);
        BuildRoom(go, choices);
        EngineHost.RegisterPrefab(path, go);
    }

    [Fact]
    public void ChosesActByTypeAndLeftRoomsGoOnceTheViewHasScrolled()
    {
        var items = NewItems(Root);
        var logic = Add<LogicManager>("LogicManager");
        var rooms = Add<RoomManager>("RoomManager");
        rooms.Content = Child(Root, "Content").transform;
        rooms.EggPanel = Child(Root, "EggPanel");
        rooms.EggPanel.SetActive(false);
        var view = Add<InfoUIMove>("InfoUIMove");
        view.RoomView = Child(Root, "RoomView").AddComponent<ScrollRect>();
        view.UIMoveSpeed = 1;
        var first = BuildRoom(Child(rooms.Content.gameObject, "Room1"), (ChoseType.Plot, "Room2"), (ChoseType.Egg, "1"));
        RegisterRoom("Room2", (ChoseType.Item, "Room3"));
        RegisterRoom("Room3", (ChoseType.Plot, "Room2"));
        Play();

        // The Egg choice stores its code as EggCode and opens EggPanel without adding a room, so
        // Content still holds one child.
        Click(first.Choses[1]);
        Assert.Equal("1", logic.EggCode);
        Assert.True(rooms.EggPanel.activeSelf);
        Assert.Equal(1, rooms.Content.childCount);

        // The Plot choice appends Room2 as child 1. After 0.1 s the view has started to scroll,
        // but both rooms remain. After a further second the first room is gone and Room2 is at
        // index 0.
        Click(first.Choses[0]);
        var second = rooms.Content.GetChild(1).GetComponent<Room>();
        Assert.Equal("Room2-0", second.Choses[0].ChoseText.text);
        Run(0.1f);
        Assert.InRange(view.RoomView.verticalNormalizedPosition, 0f, 0.9f);
        Assert.Equal(2, rooms.Content.childCount);
        Run(1);
        Assert.Equal(1, rooms.Content.childCount);
        Assert.Same(second.transform, rooms.Content.GetChild(0));

        // The Item choice adds exactly one item and shows its name in brackets in the popup. It
        // then loads Room3 the same way: two rooms briefly, then only Room3.
        Click(second.Choses[0]);
        var got = Assert.Single(items.ItemList);
        Assert.Equal("(" + got.ItemName + ")", items.Get_ItemNameText.text);
        Assert.True(items.GetItemPanle.activeSelf);
        Run(0.1f);
        Assert.Equal(2, rooms.Content.childCount);
        Run(1);
        Assert.Equal(1, rooms.Content.childCount);
        Assert.Equal("Room3-0", rooms.Content.GetChild(0).GetComponent<Room>().Choses[0].ChoseText.text);
    }

    /// <summary>
    /// With timeScale 0, the panel still fades on unscaled time: alpha is 0.4 at 0.2 s and full by
    /// 0.6 s. Close brings alpha to 0.6 at 0.2 s and deactivates the panel once it is done. The
    /// popup, at speed 0.25 and half timeScale, must stay active for 2.9 s after Close and be gone
    /// by 3.1 s.
    /// </summary>
    [Fact]
    public void PanelsFadeOnRealTimeWhileTheClockIsStoppedAndThePopupClosesAfterItsDelay()
    {
        var panel = Panel<GamePanel>(Root, "GamePanel");
        var popup = Panel<GetItemInfoPanle>(Root, "GetItemPanle");
        popup.speed = 0.25f;
        Play();
        Time.timeScale = 0;
        panel.Open();
        Run(0.2f);
        Assert.Equal(0.4f, panel.Canvas_Group.alpha, 3);
        Run(0.4f);
        Assert.Equal(1f, panel.Canvas_Group.alpha);
        panel.Close();
        Run(0.2f);
        Assert.Equal(0.6f, panel.Canvas_Group.alpha, 3);
        Assert.True(panel.gameObject.activeSelf);
        Run(0.4f);
        Assert.False(panel.gameObject.activeSelf);

        Time.timeScale = 0.5f;
        popup.Open();
        Run(5);
        popup.Close();
        Run(2.9f);
        Assert.True(popup.gameObject.activeSelf);
        Run(0.2f);
        Assert.False(popup.gameObject.activeSelf);
    }

    [Fact]
    public void EggVideoStopsTheGameWhileItPlaysAndRestoresItAtTheEnd()
    {
        var logic = Add<LogicManager>("LogicManager");
        logic.EggCode = "1";
        var egg = Add<GameEggManager>("EggPanel");
        egg.Music = NewAudio(Root, "Music");
        egg.TypeFx = NewAudio(Root, "TypeFx");
        egg.ImageVideo = Child(egg.gameObject, "ImageVideo");
        egg.video = egg.gameObject.AddComponent<VideoPlayer>();
        egg.gameObject.SetActive(false);
        Play();
        // The same checks run with IsTypeDown false and then true, because the end of the video
        // restores TypeFx only when it is false. Activating the panel loads the clip named by
        // EggCode, stops time and both sounds, and hides ImageVideo. ImageVideo appears by 0.06 s,
        // and the panel closes between 0.16 and 0.26 s with timeScale back at 1.
        foreach (var typeDown in new[] { false, true })
        {
            logic.IsTypeDown = typeDown;
            egg.gameObject.SetActive(true);
            Assert.Equal("1", egg.video.clip.name);
            Assert.Equal(0, Time.timeScale);
            Assert.False(egg.Music.isPlaying || egg.TypeFx.isPlaying || egg.ImageVideo.activeSelf);
            Run(0.06f);
            Assert.True(egg.ImageVideo.activeSelf);
            Run(0.1f);
            Assert.True(egg.gameObject.activeSelf);
            Run(0.1f);
            Assert.False(egg.gameObject.activeSelf);
            Assert.Equal(1, Time.timeScale);
            Assert.True(egg.Music.isPlaying);
            Assert.Equal(!typeDown, egg.TypeFx.isPlaying);
        }
    }

    [Fact]
    public void ItemsStackApplyTheirCodeWhenUsedAndComeBackOnTheNextStart()
    {
        var items = NewItems(Root);
        Play();
        // Code 1 added twice stacks into one entry with amount 2. The popup shows the name of the
        // last item added.
        items.AddItem(1);
        items.AddItem(2);
        items.AddItem(1);
        Assert.True(items.GetItemPanle.activeSelf);
        Assert.Equal("(卷纸)", items.Get_ItemNameText.text);
        var paper = items.ItemList[0];
        var soap = items.ItemList[1];
        Assert.Equal("卷纸X2肥皂X1", paper.ItemNameText.text + paper.ItemAmountText.text + soap.ItemNameText.text + soap.ItemAmountText.text);
        items.SetGetItemPanle(false);
        Run(2);
        Assert.False(items.GetItemPanle.activeSelf);

        // Using the soap and one paper gives health 2 and mind 3. The paper stays with one left,
        // while the soap leaves Content entirely.
        soap.UseItem();
        paper.UseItem();
        Assert.Equal("2/3", AttributesManager.INSTANCE.HealthText.text + "/" + AttributesManager.INSTANCE.MindText.text);
        Assert.Equal("X1", paper.ItemAmountText.text);
        Assert.Same(paper.transform, items.Content.GetChild(0));
        Assert.Equal(1, items.Content.childCount);

        items.OnOFFItemView(true);
        Run(0.2f);
        Assert.Equal(0.4f, items.ItemView.GetComponent<CanvasGroup>().alpha, 3);
        items.OnOFFItemView(false);
        Run(1);
        Assert.False(items.ItemView.activeSelf);

        // After the host reset, the scene is rebuilt inactive and then activated. The stored paper
        // must come back under the new Content with amount 1, and using it must empty the list.
        EngineHost.Reset();
        var scene = new GameObject("Scene");
        scene.SetActive(false);
        var again = NewItems(scene);
        scene.SetActive(true);
        var kept = Assert.Single(again.ItemList);
        Assert.Same(again.Content, kept.transform.parent);
        Assert.Equal("卷纸X1", kept.ItemNameText.text + kept.ItemAmountText.text);
        kept.UseItem();
        Assert.Equal("2", AttributesManager.INSTANCE.HealthText.text);
        Assert.Empty(again.ItemList);
    }

    [Fact]
    public void ItemCodesSetTheEffectAndTheLastCodeDecidesTheType()
    {
        var items = Add<ItemManager>("ItemManager");
        // Ha followed by a number adds health and Ma followed by a number adds mind. Each code
        // sets the type, so the last one decides it. An unknown code such as Mx9 sets None but
        // keeps the health of 5 that an earlier code gave.
        var cases = new (string[] codes, ItemType type, int health, int mind)[]
        {
            (new[] { "Ha2" }, ItemType.HealthAdd, 2, 0),
            (new[] { "Ma3" }, ItemType.MindAdd, 0, 3),
            (new[] { "Random" }, ItemType.Random, 0, 0),
            (new[] { "Event" }, ItemType.Event, 0, 0),
            (new[] { "Plot" }, ItemType.Plot, 0, 0),
            (new[] { "Ha1", "Event" }, ItemType.Event, 1, 0),
            (new[] { "Plot", "Ma4" }, ItemType.MindAdd, 0, 4),
            (new[] { "Ha5", "Mx9" }, ItemType.None, 5, 0),
        };
        foreach (var c in cases)
        {
            var item = Add<Item>("Item");
            foreach (var code in c.codes)
            {
                items.ChechItemFX(code, item);
            }
            Assert.Equal((c.type, c.health, c.mind), (item.Type, item.HealthAddValue, item.MindAddValue));
        }
    }
}
