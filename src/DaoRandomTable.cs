/*
 * Loads one column of integers from the "erandomtable" CSV asset when constructed and serves them
 * as a fixed lookup table. Each getter takes a position, wraps it back into range when it is at or
 * beyond the row count, then either scales the stored value or returns it unchanged.
 */
using System;
using Model.GameData.vo;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DaoRandomTable
{
    List<int> listnumber;
    public DaoRandomTable()
    {
		if(listnumber==null)
       		LoadRandomTableCsv();

    }


    public void LoadRandomTableCsv()
    {
        SortedList sList = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
        TextAsset textAsset = sList["erandomtable"] as TextAsset;
        listnumber=new List<int>();
        if (textAsset == null)
            return;

        CSVReader csvReader = new CSVReader(textAsset.text);
        
        csvReader.ReadHeader();
        while (csvReader.Read())
        {
            listnumber.Add(int.Parse(csvReader.GetString("Number")));
        }
    }

    public float GetRandom(float f,int s)
    {
        int a = s;
        if(a>=listnumber.Count)
        {
            // With 100 rows, s = 250 becomes 50. An empty table makes this modulo divide by zero,
            // and a negative s is not wrapped.
            a %=listnumber.Count;
        }
        float random = listnumber[a] * f;
        
        return random;
    }

    public float GetRandom(int s)
    {
        int a = s;
        if (a >= listnumber.Count)
        {
            a %= listnumber.Count;
        }
        // A stored 7500 yields 0.75.
        float random = listnumber[a] * 0.0001f;

        return random;
        
    }
    
    public int GetRandomIntVal(int s) {
        int a = s;
        if (a >= listnumber.Count) {
            a %= listnumber.Count;
        }
        return (int)listnumber[a];
    }
}
