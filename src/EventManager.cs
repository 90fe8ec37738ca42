using UnityEngine;

public class EventManager : MonoBehaviour
{
    [HideInInspector]
    //事件管理的单例
    public static EventManager INSTANCE;

    /// <summary>
    /// The singleton is set in the constructor, which Unity may also run off the main thread or for
    /// serialization copies; the last constructed instance wins.
    /// </summary>
    private EventManager()
    {
        INSTANCE = this;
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
