/*
 * Carries out a chosen option and swaps rooms. An Egg option stores its ChoseCode as EggCode,
 * shows EggPanel and stops there. An Item option calls AddItem first, then, like a Plot option,
 * goes on to NextRoom. NextRoom loads the prefab whose Resources path is the ChoseCode, puts it
 * under Content, pushes the room being left onto RoomStack and starts the scroll from the top.
 * CheckRoomStack then destroys every stacked room, so rooms left by several choices before one
 * call all go together.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 房间管理类
/// </summary>
public class RoomManager : MonoBehaviour
{
    public static RoomManager INSTANCE;

    //房间列表的Content父容器
    public Transform Content;

    //彩蛋视频窗口
    public GameObject EggPanel;

    //已离开、待删除的房间
    private Stack<Room> RoomStack = new Stack<Room>();

    private void Awake()
    {
        INSTANCE = this;
    }

    /// <summary>
    /// 按选项种类执行选项
    /// </summary>
    public void ChoseAction(ChoseType Type, Chose chose)
    {
        switch (Type)
        {
            case ChoseType.Egg:
                //播放选项编号对应的彩蛋视频
                LogicManager.LogicManagerIns.EggCode = chose.ChoseCode;
                EggPanel.SetActive(true);
                return;
            case ChoseType.Item:
                ItemManager.Instence.AddItem();
                break;
        }
        NextRoom(chose);
    }

    /// <summary>
    /// 生成选项编号对应的下一个房间，并滚动到它
    /// </summary>
    void NextRoom(Chose chose)
    {
        GameObject Room = Instantiate(Resources.Load<GameObject>(chose.ChoseCode));
        // false keeps the prefab's own local layout under Content instead of holding its world
        // position.
        Room.transform.SetParent(Content, false);
        RoomStack.Push(chose.BelongRoom);
        //从离开的房间开始滚动
        InfoUIMove.INSTANCE.RoomView.verticalNormalizedPosition = 1;
        InfoUIMove.INSTANCE.MoveUI();
    }

    /// <summary>
    /// 滚动结束后删除离开的房间
    /// </summary>
    public void CheckRoomStack()
    {
        while (RoomStack.Count > 0)
        {
            Destroy(RoomStack.Pop().gameObject);
        }
    }
}
