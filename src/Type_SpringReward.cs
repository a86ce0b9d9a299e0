
/*
## 신비의 샘 보상 타입 7
ID | 설명 | 비고
-|-
0 | GP
1 | 골드
2 | 길드자재
3 | 훈장 
*/

    /// <summary>
    /// 신비의 샘 보상 타입
    /// </summary>
    public enum Type_SpringReward
    {
        /// <summary>
        /// Values follow the ID table above: Gp 0, Gold 1, GuildMaterial 2, Medal 3.
        /// </summary>
        Gp,             // GP.
        Gold,           // 골드.
        GuildMaterial,  // 길드자재.
        Medal,          // 훈장.
    }
