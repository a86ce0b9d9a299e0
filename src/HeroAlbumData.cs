/*
 * Holds the plain data that the album screens pass around. HeroAlbumData carries the shared card
 * list with its sort and refresh flags. HeroCard_album is one card entry, and HeroCardDetailView
 * extends it with detail stats and per-attribute values. The card slot classes index cardList by
 * page position and write isPrinted back into its entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroAlbumData
{
    // 該当の英雄画面がユーザの入力で呼ばれたのか、リフレッシュを行うために呼ばれたのか
    // トグルを切り替えてソートを行った場合と、Mysetからソートを行った後にモードを切り替えた場合
    // にこのフラグを操作する
    public bool isRefreshCall = false;

    // スクリプトリファレンスへのデータ更新が完了したかどうかを示すフラグ
    public bool dataInputComplete = false;
    
    // 現在のアルバムソートの種類を記憶する
    public AlbumPrintType currentSortType;

    /// <summary>
    /// Slots index this list as slot - 1 + page * 12, so it must be long enough for every slot on
    /// every page that is shown.
    /// </summary>
    public List<HeroCard_album> cardList;
}

public class HeroCard_album
{
    // 英雄情報（Albumsで使用）
    public int index;
    public int level;
    public AlbumPrintType printType;
    public int serial;
    public string cardName;
    public Type_Attribute attribute;
    public Type_Job job;
    public int grade;
    /// <summary>
    /// HeroAlbumCardPrefab.SetData sets this when a card instance is created for the entry.
    /// </summary>
    public bool isPrinted;
    // Album情報に残存していない情報はMyHero情報から取得する
    public int ultimateCount;
    // 保有時に格納しているレベル/奥義カウント
    public int storedLevel;
    public int storedUltimateCount;
}

public class HeroCardDetailView : HeroCard_album
{
    // 英雄情報（RadialMenu）
    public int maxLevel;
    public Type_Growth growthType;
    public int upgradeCount;
    public int mpBonus;
    public Type_Weapon weapon;
    public int multipleAttack;
    public int hp;
    public int attack;
    public float speed;
    public float attackRate;
    public float range;
    public int toughness;
    public string origin;
    public string personality;
    public int vsFire;
    public int vsWater;
    public int vsWind;
    public int vsLight;
    public int vsDark;
    public int vsFireMax;
    public int vsWaterMax;
    public int vsWindMax;
    public int vsLightMax;
    public int vsDarkMax;
}
