/*
 * Fills one ending trophy on the ending wall. UpdateAward turns an ending number and a date string
 * into a number label and a name shown in two Text fields. A click hands the stored name, label
 * and date to the EndPlotWall singleton, which shows them in its award panel. UpdateAward must run
 * before any click, since the click only forwards what it stored.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

//结局奖杯
public class ENDPlotAward : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// Kept so OnPointerClick can pass on the same values that UpdateAward displayed.
    /// </summary>
    private string AwardTime;
    private string AwardName;
    private string AwardNum;

    public Text EndNum, EndName;

    private void Awake()
    {
      
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    public void UpdateAward(int Num,string GetTime)
    {
        AwardTime = GetTime;
        // This is the default label for every number. Several cases below replace it with a
        // different prefix, so EndNum.text is set twice for those.
        AwardNum = "结局["+Num+"]";
        EndNum.text = AwardNum;
        // A number outside 1 to 15 matches no case, so AwardName keeps its previous value, which
        // is null on a fresh trophy.
        switch (Num)
        {
            case 1:
                {
                    AwardName = "无尽厕锁";
                }
                break;
            case 2:
                {
                    AwardName = "落地成盒";
                }
                break;
            case 3:
                {
                    AwardName = "量子力学";
                }
                break;
            case 4:
                {
                    AwardName = "宇宙真理";
                }
                break;
            case 5:
                {
                    AwardName = "鸡你太美";
                }
                break;
            case 6:
                {
                    AwardName = "六学大师";
                }
                break;
            case 7:
                {
                    AwardName = "马云爸爸";
                }
                break;
            case 8:
                {
                    AwardName = "新的游戏";
                    // Cases 8, 9, 10, 13 and 14 share this prefix, 11 and 15 use a third prefix,
                    // and 12 uses a fourth.
                    AwardNum = "隐藏结局[" + Num + "]";
                    EndNum.text = AwardNum;
                }
                break;
            case 9:
                {
                    AwardName = "流浪地球";
                    AwardNum = "隐藏结局[" + Num + "]";
                    EndNum.text = AwardNum;
                }
                break;
            case 10:
                {
                    AwardName = "流浪厕锁";
                    AwardNum = "隐藏结局[" + Num + "]";
                    EndNum.text = AwardNum;
                }
                break;
            case 11:
                {
                    AwardName = "逃出厕所";
                    AwardNum = "最终结局[" + Num + "]";
                    EndNum.text = AwardNum;
                }
                break;
            case 12:
                {
                    AwardName = "看个广告";
                    AwardNum = "广告结局[" + Num + "]";
                    EndNum.text = AwardNum;
                }
                break;
            case 13:
                {
                    AwardName = "我的世界";
                    AwardNum = "隐藏结局[" + Num + "]";
                    EndNum.text = AwardNum;
                }
                break;
            case 14:
                {
                    AwardName = "杀死旁白";
                    AwardNum = "隐藏结局[" + Num + "]";
                    EndNum.text = AwardNum;
                }
                break;
            case 15:
                {
                    AwardName = "逃出厕所";
                    AwardNum = "最终结局[" + Num + "]";
                    EndNum.text = AwardNum;
                }
                break;

        }
        // Placed after the switch so every path, including the no-match one, sets the name text
        // exactly once.
        EndName.text = AwardName;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Goes through the static GetPlotWall, so an EndPlotWall must have run Awake before any
        // click.
        EndPlotWall.GetPlotWall.ShowAwardPanle(AwardName,AwardNum,AwardTime);
    }
}
