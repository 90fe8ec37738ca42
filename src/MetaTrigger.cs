using UnityEngine;

/// <summary>
/// 旁白触发区域
/// </summary>
public class MetaTrigger : MonoBehaviour
{
    //触发的旁白编号
    public int Triggerindex;
}
