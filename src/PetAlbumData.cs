/*
 * Plain data holders for the album: the full card list, one summary entry per card, and an
 * extended entry with combat stats and per-attribute values for detail screens.
 */
using System.Collections.Generic;

public class PetAlbumData {
	public bool dataInputComplete = false;
	public List<PetCard_album> cardList;
}

public class PetCard_album : object {
	public int size;
	public PetAlbumActivateType printType;
	public int serial;
	public int index;
	public string cardName;
	public Type_Attribute attribute;
	public int grade;
	/// <summary>
	/// Set to true by PetAlbumCardPrefab.SetData when a card prefab is built for this entry.
	/// </summary>
	public bool isPrinted;
}

public class PetCardDetailView : PetCard_album {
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
