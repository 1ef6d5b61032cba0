/*
 * Loads UI configuration when constructed: building UI entries from an XML resource and
 * large-popup button rows from a CSV text asset. Lookups are then answered from these two lists.
 * The XML is streamed node by node, and each text node is written by reflection into the
 * VoUiBuilding field whose name matches the enclosing tag. Popup rows carry a group and a level,
 * and GetButtonGroupData returns the members of a row's group that are unlocked at a given level.
 */
using System;
using Model.GameData.vo;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace Model.GameData.Dao
{
    public class DaoUiConfig
    {

        private List<VoUiLargePopup> _largepopupConflist;

        private List<VoUiBuilding> _buildingUiList;

        public DaoUiConfig()
        {
            XmlLoad();
            LoadUiLargepopupCsv();
        }

        /// <summary>
        /// Returns the first building entry whose idx matches, or null.
        /// </summary>
        public VoUiBuilding GetIdxToBuildingData(int idx)
        {
            foreach (VoUiBuilding voTestClass in _buildingUiList)
            {
                if (voTestClass.idx == idx)
                {
                    return voTestClass;
                }
            }
            return null;
        }
        /// <summary>
        /// Matches ObjName by exact, case-sensitive string equality and returns the first hit or
        /// null.
        /// </summary>
        public VoUiBuilding GetObjNameToBuildingData(string str)
        {
            foreach (VoUiBuilding tempData in _buildingUiList)
            {
                if (tempData.ObjName == str)
                {
                    return tempData;
                }
            }
            return null;
        }

        /// <summary>
        /// Works in two passes. The first pass finds the row with this idx, and because the loop
        /// does not break, the last match decides the group when idx values repeat. The second pass
        /// collects, in file order, every row of that group whose Level is at most level, including
        /// the queried row itself. For example, idx 5 in Group 2 with level 3 returns all Group 2
        /// rows with Level ≤ 3. An unknown idx returns an empty list, not null.
        /// </summary>
        public List<VoUiLargePopup> GetButtonGroupData(int idx, int level)
        {
            List<VoUiLargePopup> tempButtonGroupData = new List<VoUiLargePopup>();
            VoUiLargePopup tempData = null;
            foreach (VoUiLargePopup voTestClass in _largepopupConflist)
            {
                if (voTestClass.idx == idx)
                {
                    tempData = voTestClass;
                }
            }
            
            if (tempData != null)
            {
                foreach (VoUiLargePopup voTestClass in _largepopupConflist)
                {
                    if (voTestClass.Group == tempData.Group && voTestClass.Level <= level)
                    {
                        tempButtonGroupData.Add(voTestClass);
                    }
                }
            }
            return tempButtonGroupData;
        }
        public VoUiLargePopup GetLargePopConfData(int idx)
        {
            foreach (VoUiLargePopup tempLargePopData in _largepopupConflist)
            {
                if (tempLargePopData.idx == idx)
                {
                    return tempLargePopData;
                }
            }
            return null;
        }

        private void LoadUiLargepopupCsv()
        {
            // As with the workshop loaders, a missing "uilargepopup" asset yields an empty list,
            // because the list is created before the null check.
            SortedList sList = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
            TextAsset textAsset = sList["uilargepopup"] as TextAsset;

            _largepopupConflist = new List<VoUiLargePopup>();

            if (textAsset == null)
                return;

            CSVReader csvReader = new CSVReader(textAsset.text);
            csvReader.ReadHeader();
            while (csvReader.Read())
            {
                VoUiLargePopup voTemp = new VoUiLargePopup();
                voTemp.idx = int.Parse(csvReader.GetString("idx"));
                voTemp.Group = int.Parse(csvReader.GetString("Group"));
                voTemp.Name = csvReader.GetString("Name");
                voTemp.Level = int.Parse(csvReader.GetString("Level"));
                voTemp.PfName = csvReader.GetString("PfName");
                voTemp.IconName = csvReader.GetString("IconName");
                _largepopupConflist.Add(voTemp);
            }
        }

        private void XmlLoad()
        {
            XmlReader reader = GetXmlData(new VoUiBuilding());

            VoUiBuilding tempClass = new VoUiBuilding();
            _buildingUiList = new List<VoUiBuilding>();
            // The field list is fetched once and reused for every text node; it comes from the
            // type, so later instances share it.
            System.Reflection.FieldInfo[] fieldInfo = tempClass.GetType().GetFields();
            string tagName = string.Empty;
            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        // An element named after the class starts a fresh entry. Every element
                        // name, including that one, is stored in tagName so the next text node
                        // knows which field it fills.
                        if (reader.Name == tempClass.GetType().Name)
                        {
                            tempClass = new VoUiBuilding();
                        }
                        tagName = reader.Name;
                        break;
                    case XmlNodeType.Text:
                        // ValueSetting changes the object it is given and returns that same
                        // object, so this assignment keeps the current entry.
                        tempClass = ValueSetting(tempClass, tagName, fieldInfo, reader);
                        break;
                    case XmlNodeType.EndElement:
                        // An entry is added only when its closing tag is reached, after all of its
                        // field elements have been applied.
                        if (reader.Name == tempClass.GetType().Name)
                        {
                            _buildingUiList.Add(tempClass);
                        }
                        break;
                }
            }

            reader.Close();
            reader = null;
        }

        public XmlReader GetXmlData(VoUiBuilding obj)
        {
            // The resource path is built from the type name, giving "Data/xml/VoUiBuilding".
            // Unlike the CSV loaders there is no null check, so this resource must exist.
            TextAsset textAsset = (TextAsset)Resources.Load("Data/xml/" + obj.GetType().Name);
            System.IO.StringReader strReader = new System.IO.StringReader(textAsset.text);

            XmlReader reader = XmlReader.Create(strReader);
            return reader;
        }

        /// <summary>
        /// For each public field whose name equals tagName, converts the node text according to the
        /// field's type name: Int32, String, Single with the invariant culture, or Int64. Fields of
        /// any other type are left unset. For example, an Int32 field named idx with text "12" is
        /// set to 12. Convert.ToInt32 throws on non-numeric text.
        /// </summary>
        public VoUiBuilding ValueSetting(VoUiBuilding obj, string tagName, System.Reflection.FieldInfo[] fI, XmlReader reader)
        {
            for (int i = 0; i < fI.Length; i++)
            {
                if (tagName == fI[i].Name)
                {
                    switch (fI[i].FieldType.ToString())
                    {
                        case "System.Int32":
                            fI[i].SetValue(obj, Convert.ToInt32(reader.Value));
                            break;
                        case "System.String":
                            fI[i].SetValue(obj, reader.Value);
                            break;
                        case "System.Single":
                            fI[i].SetValue(obj, float.Parse(reader.Value, System.Globalization.CultureInfo.InvariantCulture));
                            break;
                        case "System.Int64":
                            fI[i].SetValue(obj, Convert.ToInt64(reader.Value));
                            break;

                        default:
                            break;
                    }
                }
            }
            return obj;
        }
    }
}
