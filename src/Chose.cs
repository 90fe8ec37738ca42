/*
 * A clickable choice that shows its text, and on click hands its ChoseType and itself to
 * RoomManager.INSTANCE.ChoseAction.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Chose : MonoBehaviour,IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        RoomManager.INSTANCE.ChoseAction(ChoseType, this);
    }
    public Room BelongRoom;
    public Text ChoseText;
    ChoseType ChoseType;
    public string ChoseCode;
    public void INSChose(string ChoseInfo,ChoseType Type)
    {
        ChoseText.text = ChoseInfo;
        // Until INSChose runs, ChoseType holds the enum's default value, and a click passes that
        // value on.
        ChoseType = Type;
    }
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
