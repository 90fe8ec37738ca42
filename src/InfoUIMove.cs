/*
 * Scrolls a ScrollRect downward on physics steps once MoveUI is called, then stops and asks
 * RoomManager to check its room stack. A static instance, set in the constructor, gives callers
 * access.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 异形厕所渐入类
/// </summary>
public class InfoUIMove : MonoBehaviour
{
    /// <summary>
    /// 该类单例
    /// </summary>
    public static InfoUIMove INSTANCE;

    /// <summary>
    /// ScrollView组件
    /// </summary>
    public ScrollRect RoomView;

    /// <summary>
    /// 屏幕移动速度
    /// </summary>
    [Range(5, 0.001f)]
    public float UIMoveSpeed;

    /// <summary>
    /// 是否开始移动
    /// </summary>
    bool ISMove;

    private InfoUIMove()
    {
        INSTANCE = this;
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    public void MoveUI()
    {
        StartCoroutine(MoveContentUI());
    }

    IEnumerator MoveContentUI()
    {
        // Movement starts only after one fixed step and the end of the following frame.
        yield return new WaitForFixedUpdate();
        yield return new WaitForEndOfFrame();
        ISMove = true;
        yield return null;
    }

    private void FixedUpdate()
    {
        if (ISMove)
        {
            //屏幕渐入逻辑
            if(RoomView.verticalNormalizedPosition < 1 && RoomView.verticalNormalizedPosition > 0.5f)
            {
                // Between 0.5 and 1 the step grows with the position. For example, speed 1,
                // position 0.8 and a step of 0.02 give (1 + 8) * 0.02 = 0.18.
                RoomView.verticalNormalizedPosition -= (UIMoveSpeed + RoomView.verticalNormalizedPosition * 10) * Time.fixedDeltaTime;
            }
            else
            {
                RoomView.verticalNormalizedPosition -= UIMoveSpeed  * Time.fixedDeltaTime;
            }

            //到顶后重制数值，关闭渐入开关，检查待删除房间数
            if (RoomView.verticalNormalizedPosition <= 0f)
            {
                // While the position stays at -1, a further MoveUI run stops and calls
                // CheckRoomStack on its first step.
                RoomView.verticalNormalizedPosition = -1;
                ISMove = !ISMove;
                RoomManager.INSTANCE.CheckRoomStack();
            }
        }
    }
}
