using UnityEngine;
using SimpleJSON;
using System;

/// <summary>
/// One kicker as read from the JSON kicker table, with the player's level and blocks, and, in a
/// team, its slot and its place on the table.
/// </summary>
[Serializable]
public class KickerInfo {
    public string iD;
    public string name;
    public int star;
    public int type;
    public string cost;
    public int force;
    public int gold;
    public int minSpeed;
    public int maxSpeed;
    public int speed;
    public int level = 1;
    public int blockCount;
    public int locationNumber;
    public Vector2 location;

    /// <summary>
    /// Overwrites this instance in place and returns it, as BallData.loadBallData does.
    /// </summary>
    public KickerInfo loadKickerInfo(JSONNode itemObj)
    {
        iD = itemObj["ID"];
        name = itemObj["Name"];
        star = itemObj["Star"].AsInt;
        type = itemObj["Type"].AsInt;
        cost = itemObj["Cost"];
        force = itemObj["Force"].AsInt;
        gold = itemObj["Gold"].AsInt;
        minSpeed = itemObj["MinSpeed"].AsInt;
        maxSpeed = itemObj["MaxSpeed"].AsInt;
        setLevel(level);
        return this;
    }

    /// <summary>
    /// Speed runs over the card's range, maxSpeed - minSpeed at level 1 up to maxSpeed at level 6.
    /// </summary>
    public void setLevel(int l)
    {
        level = l;
        speed = maxSpeed - minSpeed + minSpeed * (level - 1) / 5;
    }

    public KickerInfo copy()
    {
        return (KickerInfo)MemberwiseClone();
    }
}
