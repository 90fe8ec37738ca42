/*
 * Manages the player's item inventory. Item definitions come from a Resources text file, and held
 * items are Item components listed in ItemList and shown under Content. The list is saved with ES3
 * under the key "ItemList". Awake restores saved items by cloning each one into a fresh prefab.
 * AddItem adds a random or numbered item and raises a growing prompt, and ItemFX applies an item's
 * health or mind value through AttributesManager. ItemPanle is a FadePanle subtype used for the
 * item window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 道具窗口封装类
/// </summary>
public class ItemPanle : FadePanle
{

}


public class ItemManager : MonoBehaviour
{
    /// <summary>
    /// 道具管理单例
    /// </summary>
    public static ItemManager Instence;
    /// <summary>
    /// The static instance is set when the component is constructed, before Awake runs.
    /// </summary>
    private ItemManager()
    {
        Instence = this;
    }

    //道具窗口的UI对象
    public GameObject ItemView;

    //道具列表的Content父容器
    public Transform Content;

    //道具Item文本，用于读取
    public string[] ItemInfo;

    //获取道具窗口框
    public GameObject GetItemPanle;

    public Text Get_ItemNameText;

    /// <summary>
    /// Live inventory. AddItem, RemoveItem and Item.UseItem each end with SaveItemInfo so that the
    /// saved list follows it.
    /// </summary>
    public List<Item> ItemList = new List<Item>();

    /// <summary>
    /// 读取存档读取的道具列表（内存中）
    /// </summary>
    public List<Item> LoudItemlIST = new List<Item>();

    /// <summary>
    /// 读取道具信息文本
    /// </summary>
    void initItemInfo()
    {
        TextAsset text = Resources.Load<TextAsset>("Toilet2/item");
        // Each line describes one item, read later as a name followed by '&'-separated effect
        // codes.
        ItemInfo = text.ToString().Split('\n');
    }


    /// <summary>
    /// 加载保存的道具信息
    /// </summary>
    void initItemData()
    {
        //先尝试读取当前保存文件中的道具记录，若没有则保存一个当前道具的空记录，传递到物品生成列表中
        try
        {
            // If loading throws, the current list is saved and LoudItemlIST stays the empty list
            // it was created with, so nothing is restored.
            LoudItemlIST = ES3.Load<List<Item>>("ItemList");
        }
        catch (Exception)
        {
            SaveItemInfo();
        }
        //调用读取道具列表方法
        InitItemList(LoudItemlIST);
    }
    
    //根据道具列表对象生成各个道具
    public void InitItemList(List<Item> LoadData)
    {
        // Each loaded entry is copied into a new prefab instance, and only the copy goes into
        // ItemList.
        foreach (Item LoadInfo in LoadData)
        {
            //调用读取道具方法，传入道具列表中的每个道具
            InitItemInfo(LoadInfo);
        }
        // This loop goes over LoudItemlIST, not LoadData, so the loaded objects are destroyed only
        // when the two are the same list, as in initItemData.
        foreach (Item item in LoudItemlIST)
        {
            //生成完成后销毁读取列表
            Destroy(item.ItemAmountText.gameObject);
            Destroy(item.ItemNameText.gameObject);
            Destroy(item.ItemUseText.gameObject);
            Destroy(item.gameObject);
        }
    }

    /// <summary>
    /// 随机生成Item对象，主要应用于剧情生成
    /// </summary>
    public void AddItem()
    {
        //随机获取一个道具
        string[] Name = ItemInfo[UnityEngine.Random.Range(0,ItemInfo.Length)].Split('&');
        //标记数组是否存在该物品
        bool isValue = false;
        //判断该物品是否存在于以存在的道具数组中，若存在，则让存在的道具数量加一
        for (int i = 0; i < ItemList.Count; i++)
        {
            // A name match raises that stack by one and shows the prompt; no new object is made.
            if (ItemList[i].ItemName == Name[0])
            {
                isValue=!isValue;
                ItemList[i].ChangeItemAmount(1);
                SetGetItemPanle(true,ItemList[i]);
            }
        }
        if (!isValue)
        {
            GameObject ItemInfo = Instantiate(Resources.Load<GameObject>("Item"));
            ItemInfo.GetComponent<Item>().InitItem(Name[0]);
            ItemInfo.transform.SetParent(Content,false);
            // Each code after the name goes through ChechItemFX, which resets Type every time, so
            // the last code decides the type.
            for (int i = 1; i < Name.Length; i++)
            {
                ChechItemFX(Name[i], ItemInfo.GetComponent<Item>());
            }
            ItemList.Add(ItemInfo.GetComponent<Item>());
            SetGetItemPanle(true, ItemInfo.GetComponent<Item>());
        }
        SaveItemInfo();
    }

    /// <summary>
    /// 移除道具，主要应用于剧情生成
    /// </summary>
    /// <param name="Item"></param>
    public void RemoveItem(Item Item)
    {
        ItemList.Remove(Item);
        Destroy(Item.gameObject);
        foreach (Item item2 in ItemList)
        {
            Debug.Log(item2.ItemName);
        }
        SaveItemInfo();
    }


    /// <summary>
    /// 通过道具编号添加道具
    /// </summary>
    /// <param name="ItemNumber"></param>
    public void AddItem(int ItemNumber)
    {
        //通过编号获取道具
        string[] Name = ItemInfo[ItemNumber - 1].Split('&');
        //标记数组是否存在该物品
        bool isValue = false;
        //判断该物品是否存在于以存在的道具数组中，若存在，则让存在的道具数量加一
        for (int i = 0; i < ItemList.Count; i++)
        {
            // Same lookup as the random AddItem. Here the item number is 1-based, so number 1
            // reads the first line of ItemInfo.
            if (ItemList[i].ItemName == Name[0])
            {
                isValue = !isValue;
                ItemList[i].ChangeItemAmount(1);
                SetGetItemPanle(true, ItemList[i]);
            }
        }
        if (!isValue)
        {
            GameObject ItemInfo = Instantiate(Resources.Load<GameObject>("Item"));
            ItemInfo.GetComponent<Item>().InitItem(Name[0]);
            ItemInfo.transform.SetParent(Content, false);
            for (int i = 1; i < Name.Length; i++)
            {
                ChechItemFX(Name[i], ItemInfo.GetComponent<Item>());
            }
            ItemList.Add(ItemInfo.GetComponent<Item>());
            SetGetItemPanle(true, ItemInfo.GetComponent<Item>());
        }
        SaveItemInfo();
    }


    /// <summary>
    /// 生成了道具
    /// </summary>
    /// <param name="ItemInfo">道具信息类</param>
    public void InitItemInfo(Item ItemInfo)
    {
        //初始化一个字体并传入相应的文本
        GameObject TItem = Instantiate(Resources.Load<GameObject>("Item"));
        // Copies amount, name, type and both values from the loaded entry, then refreshes the
        // texts. No save happens here.
        TItem.GetComponent<Item>().InitItem(ItemInfo);
        TItem.transform.SetParent(Content, false);
        ItemList.Add(TItem.GetComponent<Item>());
        foreach (Item item in ItemList)
        {
            Debug.Log(item.ItemName);
        }
    }

    /// <summary>
    /// 使用道具逻辑
    /// </summary>
    /// <param name="ItemObj"></param>
    public void ItemFX(Item ItemObj)
    {
        // Only HealthAdd and MindAdd change attributes; the Random, Event, Plot and None types do
        // nothing here.
        switch (ItemObj.Type)
        {
            case ItemType.HealthAdd:
                AttributesManager.INSTANCE.ChangeHealth(ItemObj.HealthAddValue);
                break;
            case ItemType.MindAdd:
                AttributesManager.INSTANCE.ChangeMind(ItemObj.MindAddValue);
                break;
        }
    }


    public void ChechItemFX(string ItemCode, Item ItemObj)
    {
        ItemType ItemTyp = ItemType.None;
        // A code such as "Ha5" gives HealthAdd with value 5, and "Ma3" gives MindAdd with value 3.
        // Only the third character is read, so values run from 0 to 9.
        if (ItemCode[0] == 'H' && ItemCode[1] == 'a')
        {
            ItemTyp = ItemType.HealthAdd;
            ItemObj.HealthAddValue = int.Parse(ItemCode[2].ToString());
        }
        if (ItemCode[0] == 'M' && ItemCode[1] == 'a')
        {
            ItemTyp = ItemType.MindAdd;
            ItemObj.MindAddValue = int.Parse(ItemCode[2].ToString());
        }
        // Any code that matches none of these forms leaves Type as None.
        switch (ItemCode)
        {
            case "Random":
                ItemTyp = ItemType.Random;
                break;
            case "Event":
                ItemTyp = ItemType.Event;
                break;
            case "Plot":
                ItemTyp = ItemType.Plot;
                break;
        }
        ItemObj.Type = ItemTyp;
    }

    /// <summary>
    /// 关闭或打开道具界面
    /// </summary>
    /// <param name="ONOFF">开关开关</param>
    public void OnOFFItemView(bool ONOFF)
    {
        // ItemView must carry an ItemPanle. Open activates the window and fades it in; Close fades
        // it out and deactivates it at alpha 0.
        ItemPanle ItemPanle = ItemView.GetComponent<ItemPanle>();
        if (ONOFF)
        {
            ItemPanle.Open();
        }
        else
        {
            ItemPanle.Close();
        }

    }

    public void SaveItemInfo()
    {
        ES3.Save<List<Item>>("ItemList", ItemList);
    }

    /// <summary>
    /// 关闭获取道具的界面UI提示
    /// </summary>
    /// <param name="ONOFF"></param>
    public void SetGetItemPanle(bool ONOFF)
    {
        // Closes whatever ONOFF says. It shrinks the prompt over 1.5 seconds while
        // GetItemInfoPanle deactivates it after the same 1.5 seconds.
        iTween.ScaleTo(GetItemPanle, Vector2.zero, 1.5f);
        GetItemPanle.GetComponent<GetItemInfoPanle>().Close();
    }

    /// <summary>
    /// 开关道具的界面UI提示
    /// </summary>
    /// <param name="ONOFF"></param>
    public void SetGetItemPanle(bool ONOFF, Item ItemInfo)
    {
        //提示界面UI提示组价开关

        GetItemPanle.SetActive(ONOFF);
        //开启放大动画
        if (ONOFF)
        {
            // Grows the prompt to 1.5 times its size over 1.5 seconds each time it opens.
            iTween.ScaleTo(GetItemPanle, new Vector2(1, 1) * 1.5f, 1.5f);
        }
        //修改文本
        Get_ItemNameText.text = "(" + ItemInfo.ItemName + ")";
    }


    // Start is called before the first frame update
    void Start()
    {
        //如果窗口处于打开状态，则关闭窗口
        if (ItemView.activeInHierarchy)
        {
            ItemView.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void Awake()
    {
        // Saved items are restored before the definition file is read, since restoring only copies
        // saved fields and does not use ItemInfo.
        initItemData();
        initItemInfo();
    }
}
