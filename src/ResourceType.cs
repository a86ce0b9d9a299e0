/// <summary>
/// Groups the resource category enums that callers pass as keys, such as
/// ResourceType.GameObject.UI_Prefab given to ResourceManager.GetGameObject by PopupManager. Inside
/// this class, the nested names TextAsset, AudioClip, Object, Texture, Sprite and GameObject refer
/// to these enums, not to the Unity types of the same names.
/// </summary>
public class ResourceType
{
	public enum TextAsset
	{
		QuestStory,
		Story_Script,
		Data,
		StageData,
		SoundList,
	}

	public enum AudioClip
	{
		Audio,
	}

	public enum Object
	{
		SoundClip,
	}

	public enum Texture
	{
		CardIllustration,
		MonsterIllustration,
		Story_Illustration,
		Story_Illustration_Face_Normal,
		Story_Illustration_Face_Shyness,
		Story_Illustration_Face_Sad,
		Story_Illustration_Face_Angry,
		Story_Illustration_Face_Happy,
		Story_Illustration_Face_Surprise,
		Story_Illustration_Face_Curiosity,
		Story_Illustration_Face_Pledge,
		Story_Background,
		UI_Image,
	}

	public enum Sprite
	{
		CardIllustration_Skill,
		CardIllustration_Square,
		CardIllustration_Rectangle,
		CardIllustration_Square_Small,
		MonsterIllustration_Skill,
		MonsterIllustration_Square,
		MonsterIllustration_Rectangle,
		MonsterIllustration_Square_Small,
		StageImage,
		UI_Image,
	}

	public enum GameObject
	{
		User,
		CardCharacter,
		MonsterCharacter,
		StageBackground,
		GuildStageBackground,
		CardIllustration_Animation,
		Story_Emoticon,
		UI_Prefab,
		Story,
	}

	public enum GameObjectPool
	{
		User,
		CardCharacter,
		MonsterCharacter,
		CharacterDamageEffect,
		GutsUpEffect,
	}
}
