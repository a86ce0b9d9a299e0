/*
 * On Start, builds 56 generated GuildDefenceMonster entries and broadcasts the list under the root
 * as SetGuildMonsterDataList, so any component with that method receives it.
 */
using UnityEngine;
using System.Collections.Generic;

public class guildMonsterTestDataGenerator : MonoBehaviour {
    void Start()
    {
        transform.root.BroadcastMessage("SetGuildMonsterDataList", TestDataCreate());
    }

    void Update()
    {
    }

    List<GuildDefenceMonster> TestDataCreate()
    {
        List<GuildDefenceMonster> test = new List<GuildDefenceMonster>();

        for (int i = 0; i < 56; i++)
        {
            // Stats grow with i. Example: i = 10 gives attack 50, hp 100, maxHp 150, lv 10, maxLv
            // 110 and size 0.2. The attribute cycles through enum values 0 to 4.
            GuildDefenceMonster monster = new GuildDefenceMonster { attack = i * 5, attribute = (Type_Attribute)(i % 5), grade = 4, hp = i * 10, illustId = "12000011", lv = i, maxAttack = i * 6, maxHp = i * 15, maxLv = i * 11, multipleAttack = 6, name = "estmonster", size = i * 0.02f, sizeText = "normal", skin = "woo", uniqueId = "908123" };
            test.Add(monster);
        }
        return test;
    }
}
