/*
 * Keeps a persistent singleton that records reached endings in a text file under
 * persistentDataPath, one line per ending slot. It also checks for a marker file whose existence
 * turns on ISReallToilet. On first launch, Awake creates the endings file, pads it, and shows a
 * first-run panel for 15 seconds. AddPlotEnd, ReadPlotEnd and ReadAllPlotEnd each read or rewrite
 * the whole file on every call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class InfoManager : MonoBehaviour
{
    public static InfoManager GetInfo;

    /// <summary>
    /// 被动结局总数
    /// </summary>
    [HideInInspector]
    public int EndPlotNum = 100;

    //开启PC调试开关
    public bool ISPCTest;

    string InfoPath;

    string ToiletInfoPath;

    private string[] Str;


    public GameObject Muisc;

    public GameObject OnePanel;

    public bool ISReallToilet;

    private void Awake()
    {
        // Survives scene loads so that GetInfo stays valid for EndPlotWall and other callers.
        DontDestroyOnLoad(gameObject);
        GetInfo = this;
        InfoPath = Application.persistentDataPath + "/Info.txt";
        ToiletInfoPath = Application.persistentDataPath + "/ToiletInfo.txt";
        Debug.Log(InfoPath);

        if (File.Exists(InfoPath) == false)
        {
            //创建文件
            StreamWriter sw = File.CreateText(InfoPath);
            //关闭文件
            sw.Close();
            sw.Dispose(); //释放资源

            // The new file is empty, so InitPlotInfo pads it to EndPlotNum blank lines. AddPlotEnd
            // relies on that padding to find slot PlotNum - 1.
            Str = File.ReadAllLines(InfoPath);
            InitPlotInfo();
            StartCoroutine(OneStart());
        }
        else
        {
            Str = File.ReadAllLines(InfoPath);
        }
        // Only the file's existence matters here; its contents are never read.
        if (File.Exists(ToiletInfoPath)==true)
        {
            ISReallToilet = true;
        }

    }

    /// <summary>
    /// 生成真厕锁记录文本
    /// </summary>
    public void CreateReallToilet()
    {
        ToiletInfoPath = Application.persistentDataPath + "/ToiletInfo.txt";
        Debug.Log(ToiletInfoPath);

        if (File.Exists(ToiletInfoPath) == false)
        {
            //创建文件
            StreamWriter sw = File.CreateText(ToiletInfoPath);
            //关闭文件
            sw.Close();
            sw.Dispose(); //释放资源
            ISReallToilet = true;
            // Requires a GameObject named "Start" with a Text component in the loaded scene.
            GameObject.Find("Start").GetComponent<Text>().text = "[开始真正的厕锁游戏]";
        }
    }

    // Start is called before the first frame update
    void Start()
    {


    }

    IEnumerator OneStart()
    {
        OnePanel.SetActive(true);
        Muisc.SetActive(false);
        // WaitForSeconds uses scaled time, so this wait stops while Time.timeScale is 0.
        yield return new WaitForSeconds(15);
        Muisc.SetActive(true);
        OnePanel.SetActive(false);

        yield return null;
    }

    // Update is called once per frame
    void Update()
    {

    }


    /// <summary>
    /// 初始化被动结局记录
    /// </summary>
    public void InitPlotInfo()
    { 
        string[] Str = File.ReadAllLines(InfoPath);
        // Slots past the existing lines stay null and are written out as empty lines. The file
        // must not already hold more than EndPlotNum lines, or the copy loop throws.
        string[] NewStr = new string[EndPlotNum];
        for (int i = 0; i < Str.Length; i++)
        {
            NewStr[i] = Str[i];
        }
        StreamWriter sw = new StreamWriter(InfoPath);
        for (int i = 0; i < NewStr.Length; i++)
        {
            sw.WriteLine(NewStr[i]);
        }
        sw.Close();
        sw.Dispose(); //释放资源

    }

    /// <summary>
    /// 增加被动结局记录
    /// </summary>
    /// <param name="PlotNum">结局编号</param>
    public void AddPlotEnd(int PlotNum)
    {
        //读取结局文件
        string[] Str = File.ReadAllLines(InfoPath);
        //生成修改后结局文件
        string[] NewStr = new string[EndPlotNum];
        // Only existing lines are visited, so a slot past the end of the file is never added. For
        // example, PlotNum 3 writes "3," followed by today's year, month and day at index 2, but
        // only if that line is blank.
        for (int i = 0; i < Str.Length; i++)
        {
            //现有结局文件填入记录
            NewStr[i] = Str[i];
            //匹配结局在文件中的位置
            if (i == (PlotNum - 1))
            {
                //如果结局值不存在，则新增结局记录
                if (NewStr[i] == null || NewStr[i] == "")
                {
                    // An ending that is already recorded keeps its first date.
                    NewStr[i] = PlotNum.ToString()+","+DateTime.Today.Year + "年"+ DateTime.Today.Month + "月"+DateTime.Today.Day+"日";
                }
            }
        }
        //文件操作
        StreamWriter sw = new StreamWriter(InfoPath);
        for (int i = 0; i < NewStr.Length; i++)
        {
            Debug.Log(NewStr[i]);

            sw.WriteLine(NewStr[i]);
        }
        sw.Close();
        sw.Dispose(); //释放资源
    }

    /// <summary>
    /// 读取某个结局值的记录
    /// </summary>
    /// <param name="PlotNum">结局值</param>
    /// <returns></returns>
    public string[] ReadPlotEnd(int PlotNum)
    {
        // Reads line PlotNum-1, where AddPlotEnd writes ending PlotNum.
        if (PlotNum == 0)
        {
            return null;
        }
        string[] Str = File.ReadAllLines(InfoPath);
        // Returns the number and date fields, or null for ending 0 or a blank line. A PlotNum past
        // the file length throws.
        if (Str[PlotNum - 1] != null && Str[PlotNum - 1] != "")
        {
            return Str[PlotNum - 1].Split(',');
        }
        return null;
    }

    /// <summary>
    /// 读取结局记录
    /// </summary>
    /// <returns></returns>
    public string[] ReadAllPlotEnd()
    {
        return File.ReadAllLines(InfoPath);
    }
}
