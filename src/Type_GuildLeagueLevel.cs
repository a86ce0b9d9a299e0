

    /// <summary>
    /// 길드리그 단계.
    /// </summary>
    public enum Type_GuildLeagueLevel
    {
        Error,
        /// <summary>
        /// Levels run from B (1) to SS (5); Error is 0 and Max is 6.
        /// </summary>
        B,
        A,
        S,
        SPlus,
        SS,

        Max
    }
