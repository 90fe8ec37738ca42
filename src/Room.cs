/*
 * On Awake, gives each Chose the text and type at its own index in ChoseInfo and ChoseTypes and
 * sets its BelongRoom. Both arrays therefore need at least as many entries as Choses.
 */
using UnityEngine;

/// <summary>
/// 房间类，给房间内的选项按钮设置文字和种类
/// </summary>
public class Room : MonoBehaviour
{
    //房间内的选项按钮
    public Chose[] Choses;

    //各选项的文字
    public string[] ChoseInfo;

    //各选项的种类
    public ChoseType[] ChoseTypes;

    private void Awake()
    {
        for (int i = 0; i < Choses.Length; i++)
        {
            Choses[i].INSChose(ChoseInfo[i], ChoseTypes[i]);
            Choses[i].BelongRoom = this;
        }
    }
}
