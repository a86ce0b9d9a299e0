

public enum Type_SkillEffect{
	None,									// 적용되는 효과가 없다.
	SoulDriver,								// 소울 드라이브.
	CurseOfMisfortune,						// 재앙의 저주.
	TheFairysBlessing,						// 요정의 축복.
	WeaponBreak,							// 무기 파괴.
	TheGraceOfSpirits,						// 정령의 은총.
	/// <summary>
	/// The five variants take 6 to 10 in Type_Attribute order, so each variant is its attribute
	/// plus 5, e.g. Fire 1 gives 6.
	/// </summary>
	TheWindOfSpirits_Fire,					// 정령의 바람 - 화속성.
	TheWindOfSpirits_Water,					// 정령의 바람 - 수속성.
	TheWindOfSpirits_Wind,					// 정령의 바람 - 풍속성.
	TheWindOfSpirits_Light,					// 정령의 바람 - 명속성.
	TheWindOfSpirits_Dark,					// 정령의 바람 - 암속성.
	MagicMastery,							// 마법 숙련.
	WeaponMastery_Stab,						// 슬래쉬, 임팩트 무기 숙련.
	WeaponMastery_Strike,					// 피어스, 보우 무기 숙련.
	WeaponMastery_Slash,					// 건, 힐러 무기 숙련.
}
