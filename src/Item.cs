using System;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 道具类
/// </summary>
public class Item : MonoBehaviour
{
    /// <summary>
    /// 道具名
    /// </summary>
    public Text ItemNameText;

    /// <summary>
    /// 道具计数
    /// </summary>
    public Text ItemAmountText;

    /// <summary>
    /// 道具是否选中提示
    /// </summary>
    public Text ItemUseText;

    /// <summary>
    /// 道具名
    /// </summary>
    public string ItemName;

    /// <summary>
    /// 道具数量
    /// </summary>
    public int ItemAmount;

    /// <summary>
    /// 道具种类
    /// </summary>
    public ItemType Type;


    /// <summary>
    /// 健康增减数值
    /// </summary>
    public int HealthAddValue;

    /// <summary>
    /// 理智增减数值
    /// </summary>
    public int MindAddValue;

    private Item()
    {

    }


    /// <summary>
    /// 通过道具名初始化对象
    /// </summary>
    /// <param name="Name">道具名</param>
    public void InitItem(string Name)
    {
        ItemName = Name;
        // Increments rather than sets, so a fresh prefab starting at 0 shows X1.
        ItemAmount++;
        UpdateItemText();
    }


    /// <summary>
    /// 通过一个对象初始化对象
    /// </summary>
    /// <param name="BeInitItem"></param>
    public void InitItem(Item BeInitItem)
    {
        ItemAmount = BeInitItem.ItemAmount;
        ItemName = BeInitItem.ItemName;
        Type = BeInitItem.Type;
        HealthAddValue = BeInitItem.HealthAddValue;
        MindAddValue = BeInitItem.MindAddValue;
        UpdateItemText();
    }

    /// <summary>
    /// 修改道具数量
    /// </summary>
    /// <param name="value">道具数量值</param>
    public void ChangeItemAmount(int value)
    {
        ItemAmount += value;
        UpdateItemText();
    }

    /// <summary>
    /// 显示体力文本
    /// </summary>
    public void OnUseChoise()
    {
        // Only one item at a time shows its use prompt.
        foreach (Item item in ItemManager.Instence.ItemList)
        {
            if (item != this)
            {
                item.CloseUseChoise();
            }
        }
        if (!ItemUseText.enabled)
        {
            ItemUseText.enabled = true;
        }
    }

    /// <summary>
    /// 使用道具
    /// </summary>
    public void UseItem()
    {
        //抖动文本
        iTween.ShakePosition(ItemNameText.gameObject, new Vector2(1, 1) * 10, 1.5f);
        //使用道具逻辑
        ItemManager.Instence.ItemFX(this);
        //道具数量减1
        ItemAmount--;
        UpdateItemText();
        //当道具数量为零，移除道具，销毁对象
        if (ItemAmount <= 0)
        {
            ItemManager.Instence.RemoveItem(this);
        }
        ItemManager.Instence.SaveItemInfo();
    }

    /// <summary>
    /// 关闭使用体力文本
    /// </summary>
    public void CloseUseChoise()
    {
        ItemUseText.enabled = false;
    }


    /// <summary>
    /// 更新道具文本数值
    /// </summary>
    public void UpdateItemText()
    {
        ItemNameText.text = ItemName;
        ItemAmountText.text = "X" + ItemAmount;
    }


    // Start is called before the first frame update
    void Start()
    {
        //初始化关闭体力文本
        ItemUseText.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {

    }

}
