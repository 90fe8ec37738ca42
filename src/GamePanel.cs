using UnityEngine;

//游戏窗口类
public class GamePanel : FadePanle
{
}
