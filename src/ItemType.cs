/// <summary>
/// 道具种类
/// </summary>
public enum ItemType
{
    None,
    HealthAdd,
    MindAdd,
    Random,
    Event,
    Plot
}
