/*
 * Opens CheatsPanel when this object is clicked, and steps through paired texts each time
 * UpdateChetaMetaText runs. The panel is hidden at Start.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Cheats : MonoBehaviour,IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        CheatsPanel.SetActive(true);
    }
    public GameObject CheatsPanel;

    public string[] MetaTextinfo;
    public string[] UpdateTextinfo;
    private int MetaNum = 0;
    public Text MetaText;
    public Text UpdateText;
    void Start()
    {
        if(CheatsPanel.activeSelf)
        {
            CheatsPanel.SetActive(false);
        }
    }
    public void CloseCheatsPanel()
    {
        CheatsPanel.SetActive(false);
    }
    public void UpdateChetaMetaText()
    {
        // MetaNum only grows, so after the last entry further calls change nothing, and closing
        // the panel keeps the position. UpdateTextinfo needs at least as many entries as
        // MetaTextinfo.
        if(MetaNum<MetaTextinfo.Length)
        {
            MetaText.text = MetaTextinfo[MetaNum];
            UpdateText.text = UpdateTextinfo[MetaNum];
            if(MetaNum ==7)
            {
                AD.GetAD.ShowAd();
            }
            // Showing the final entry calls InfoManager.GetInfo.AddPlotEnd(12), and entry 7 calls
            // AD.GetAD.ShowAd.
            if(MetaNum == MetaTextinfo.Length - 1)
            {
                InfoManager.GetInfo.AddPlotEnd(12);
            }
            MetaNum++;
        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }


}
