/// <summary>
/// 选项种类
/// </summary>
public enum ChoseType
{
    //剧情选项，进入下一个房间
    Plot,
    //道具选项，获得一个随机道具后进入下一个房间
    Item,
    //彩蛋选项，播放彩蛋视频
    Egg
}
