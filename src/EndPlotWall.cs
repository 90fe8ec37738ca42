/*
 * Builds the ending trophy wall each time it is enabled. Saved ending lines from InfoManager are
 * parsed, and one Award prefab per new ending number is created under Content and filled through
 * ENDPlotAward.UpdateAward. A static instance lets trophies open the shared award panel.
 */
using System;
using UnityEngine;

public class EndPlotWall : MonoBehaviour
{
    public Transform Content;

    /// <summary>
    /// 存储结局编号列表
    /// </summary>
    private string[] AwardList;

    public AwardPanel AwardPanel;

    public static EndPlotWall GetPlotWall;

    private void Awake()
    {
        GetPlotWall = this;
        gameObject.SetActive(false);
        // One slot per possible ending, indexed by the ending number itself rather than by line
        // position.
        AwardList = new string[InfoManager.GetInfo.EndPlotNum];
    }

    private void OnEnable()
    {
        string[] EndNumList = InfoManager.GetInfo.ReadAllPlotEnd();
        // A slot filled on an earlier enable blocks a second trophy, so reopening the wall adds
        // only endings recorded since then. For example, the line "3,<date>" fills slot 3 once.
        for (int i = 0; i < EndNumList.Length; i++)
        {
            //如果该结局已记录
            if (EndNumList[i] != null && EndNumList[i] != "")
            {
                //切割字符串
                string[] Str = EndNumList[i].Split(',');
                //如果列表中没有该结局记录，则进入
                if (AwardList[int.Parse(Str[0])] == null)
                {
                    //将结局数值加入到列表中
                    AwardList[int.Parse(Str[0])] = Str[0];
                    
                    //创建结局奖杯UI
                    GameObject Award = Instantiate(Resources.Load<GameObject>("Award"));
                    Award.transform.SetParent(Content);
                    // Str[0] is the ending number and Str[1] is the date text written by
                    // InfoManager.AddPlotEnd.
                    Award.GetComponent<ENDPlotAward>().UpdateAward(int.Parse(Str[0]), Str[1]);
                }

            }
        }
    }

    public void ShowAwardPanle(string Name,string Num,string Time)
    {
        AwardPanel.ShowAward(Name, Num, Time);
        AwardPanel.gameObject.SetActive(true);
    }


    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
