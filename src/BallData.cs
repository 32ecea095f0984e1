/*
 * Holds one ball's values, filled either by the constructor or by parsing a JSON object string.
 */
using UnityEngine;
using SimpleJSON;
using System;

[Serializable]
public class BallData {
    public string id;
    public string name;
    public int gold;
    public int force;
    public int star;
    public int type;
    public string cost;
    
    public BallData()
    {
    }

    public BallData(string id, string name, int gold, int force, int star, int type, string cost)
    {
        this.id = id;
        this.name = name;
        this.gold = gold;
        this.force = force;
        this.star = star;
        this.type = type;
        this.cost = cost;
    }

    /// <summary>
    /// Parses s, overwrites this instance's fields from the capitalized keys such as ID, Name and
    /// Gold, and returns this same object so it can be chained.
    /// </summary>
    public BallData loadBallData(string s)
    {
        JSONNode itemObj = JSONNode.Parse(s);
        id = itemObj["ID"];
        gold = itemObj["Gold"].AsInt;
        name = itemObj["Name"];
        force = itemObj["Force"].AsInt;
        type = itemObj["Type"].AsInt;
        cost = itemObj["Cost"];
        star = itemObj["Star"].AsInt;
        return this;
    }
}
