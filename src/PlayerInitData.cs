/*
 * Holds a new player's starting gold, diamonds, medals, level, leader card and the card,
 * card-group, monster and rune lists, read from a JSON dictionary whose arrays must arrive as
 * int[] and int[][]. SetJson copies each jagged array into nested lists so the properties are
 * mutable lists; GetJsonData hands those same list objects back rather than copies.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;

public class PlayerInitData : BaseData
{
    public PlayerInitData() : base() { }

    public int Gold { get; set; }
    public int Diamond { get; set; }
    public int Medal { get; set; }
    public int Level { get; set; }
    public int LeaderCard { get; set; }
    public List<int> CardList { get; set; }
    public List<List<int>> CardGroupList { get; set; }
    public List<List<int>> MonsterList { get; set; }
    public List<List<int>> RuneList { get; set; }

    public override void SetJson(Dictionary<string, object> json)
    {
        Gold = Convert.ToInt32(json["gold"]);
        Diamond = Convert.ToInt32(json["diamond"]);
        Medal = Convert.ToInt32(json["medal"]);
        Level = Convert.ToInt32(json["level"]);
        LeaderCard = Convert.ToInt32(json["leader_card"]);
        // The direct cast requires the parsed value to be an int[]; any other type throws
        // InvalidCastException.
        CardList = new List<int>((int[])json["card_list"]);

        CardGroupList = new List<List<int>>();
        // The as cast yields null for any other type, so a "card_group_list" that is not int[][]
        // fails with NullReferenceException at Length below; a null inner array fails the same
        // way.
        var cardGroupList = json["card_group_list"] as int[][];
        // Each inner array becomes its own list at the same position, so [[1,2],[3]] turns into
        // two lists holding 1,2 and 3.
        for (int i = 0; i < cardGroupList.Length; i++)
        {
            CardGroupList.Add(new List<int>());
            for (int j = 0; j < cardGroupList[i].Length; j++)
            {
                CardGroupList[i].Add(cardGroupList[i][j]);
            }
        }

        MonsterList = new List<List<int>>();
        // Same copy as the card groups, with the same failure if the value is not int[][].
        var monsterList = json["monster_list"] as int[][];
        for (int i = 0; i < monsterList.Length; i++)
        {
            MonsterList.Add(new List<int>());
            for (int j = 0; j < monsterList[i].Length; j++)
            {
                MonsterList[i].Add(monsterList[i][j]);
            }
        }

        RuneList = new List<List<int>>();
        var runeList = json["rune_list"] as int[][];
        for (int i = 0; i < runeList.Length; i++)
        {
            RuneList.Add(new List<int>());
            for (int j = 0; j < runeList[i].Length; j++)
            {
                RuneList[i].Add(runeList[i][j]);
            }
        }
    }

    public override Dictionary<string, object> GetJsonData()
    {
        var result = new Dictionary<string, object>();

        result.Add("gold", Gold);
        result.Add("diamond", Diamond);
        result.Add("medal", Medal);
        result.Add("level", Level);
        result.Add("leader_card", LeaderCard);
        // The live lists go into the result, so changing a list taken from the dictionary also
        // changes this object.
        result.Add("card_list", CardList);
        result.Add("card_group_list", CardGroupList);
        result.Add("monster_list", MonsterList);
        result.Add("rune_list", RuneList);

        return result;
    }
}
