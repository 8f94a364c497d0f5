/*
 * Loads event records from a JSON text asset into an in-memory list when the component starts,
 * then spawns event panels under a root transform with formatted time and date strings. It also
 * writes or reads one record as JSON in the persistent data folder. The write and read helpers
 * share one path builder.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using static UnityEngine.JsonUtility;
using System;
using SimpleJSON;
public class PlayerEvents : MonoBehaviour
{
    public string file = "EventData.txt";
    public TextAsset EventDataText;
    [Serializable]
    public class EventData
    {
        public int id;
        public string Caption;
        public string Time;
        public string Date;
        /// <summary>
        /// Copies one parsed JSON object into the fields, reading id as an integer and the other
        /// three keys as plain strings.
        /// </summary>
        public void Init (JSONNode J)
        {
            id = J[("id")].AsInt;
            Caption = J["Caption"].Value;
            Time = J["Time"].Value;
            Date = J["Date"].Value;
        }
    }
    [Serializable]
    public class AllEventData
    {
        public List<EventData> list;
    }
    public List<EventData> AllData = new List<EventData>();
    EventData SaveData = new EventData();
    public EventData Data;
    public static PlayerEvents ins;
    public EventPanel EventPanelObj;
    private EventData[] allPlayersArray;
    public Transform Root;
    string TimeStr;
    string DateStr;


    private void Start()
    {
        // The static field is only set once Start runs, so scripts reading it earlier get no
        // instance from this component.
        ins = this;
        JSONNode root = JSON.Parse(EventDataText.text);

        // The asset is treated as a JSON array, and each element becomes one entry appended to
        // AllData before AddEvent adds its own.
        for (int i = 0; i < root.Count; i++)
        {
            EventData entry = new EventData();
            entry.Init(root[i]);
            AllData.Add(entry);
        }
        AddEvent();
    }

    private void AddEvent()
    {
        Data = new EventData();
        Data.id = 1;
        Data.Caption = "سلام سلام";
        Data.Date = "199/12/9";
        Data.Time = "20:20:20";
        AllData.Add(Data);
        JSONArray arr = new JSONArray();
        // One node is built per list entry, with the loop index as its id, so three entries give
        // ids 0, 1 and 2.
        for (int i = 0; i < AllData.Count; i++)
        {
            JSONNode node = new JSONNode();
            node.Add("id", i.ToString());
            node.Add("Caption", "slm");
            node.Add("Date", "199/12/9");
            node.Add("Time", "20:20:20");
            arr.Add(node);
        }
        Debug.Log(arr);
    }

    public void CreatEvent(string Caption,DateTime Date)
    {
        EventPanel eventPanel = Instantiate(EventPanelObj, Root.transform);
        // Fields are joined without zero padding, so a time of 9:05:03 gives "9:5:3" and month 3,
        // day 7 ends the date with "/3/7".
        TimeStr = Date.Hour + ":" + Date.Minute + ":" + Date.Second;
        DateStr = Date.Year + "/" + Date.Month + "/" + Date.Day;
       eventPanel.SetData(Caption, TimeStr, DateStr);
    }

    private void makejson()
    {
    }

    public void Save()
    {
            {
                Data = new EventData();
                Data.id = 1;
                Data.Caption = "اضافه شدن 10 سکه";
                Data.Date = "2020/12/9";
                Data.Time = "19:25:23";
                WriteToFile(file, ToJson(Data));
            }
    }

    void Load()
    {
        Data = new EventData();
        FromJsonOverwrite(ReadFromFile(file), Data);
        Debug.Log(Data.Caption + "_" + Data.Time);
    }

    void WriteToFile(string FileName, string Json)
    {
        // FileMode.Create truncates an existing file, so each save replaces the earlier contents
        // rather than appending.
        using (var Stream = new StreamWriter(new FileStream(GetFilePath(FileName), FileMode.Create)))
        {
            Stream.Write(Json);
        }
    }

    string GetFilePath(string FileName)
    {
        return Application.persistentDataPath + "/" + FileName;
    }

    string ReadFromFile(string FileName)
    {
        string TheFilePath = GetFilePath(FileName);
        // When no file exists at the path, an empty string is returned instead of an exception.
        if (File.Exists(TheFilePath))
        {
            using (var Stream = new StreamReader(TheFilePath))
            {
                return Stream.ReadToEnd();
            }
        }
        else
        {
            return "";
        }
    }
}
