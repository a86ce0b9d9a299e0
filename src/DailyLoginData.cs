using System.Collections.Generic;

public class DailyLoginData
{
    public string Today;
    public List<DayData> DayData;
}

/// <summary>
/// One day's reward as sent for the daily login popup.
/// </summary>
public class DayData
{
    public Type_ItemType ItemType;      // type to indicate what kind of data is to instantiate
    public string Index;                // case1) Index is rune/upgrade stone image -> use ResourceManager.Texture.UI_Image
                                        // case2) Index is card/monster id -> Use ResourceManager.Sprite illustration
    public int ItemCount;               // number of item
    /// <summary>
    /// Used on input to mark today; the popup manager later rewrites it to mean already collected.
    /// </summary>
    public bool Checked;
}
