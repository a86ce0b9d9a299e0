/*
 * Drives the battle test scene: it keeps five-slot card and monster parties, spawns characters
 * from them, swaps the stage background and pans the camera by mouse drag. Parties arrive as id
 * lists through SetCardParty and SetMonsterParty, are looked up in local data and are pushed to
 * the bottom panel. The panel's slot clicks then call back into SummonCard and SummonMonster.
 * Spawned characters are registered with CharacterManager, whose lists GetCardCharacter searches
 * and ResetCharacters clears.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class ToolBattleManager : MonoBehaviour
{
    public Transform Characters { get; set; }
    public Transform CardPostions { get; set; }
    public Transform MonsterPostions { get; set; }
    public ToolBattleBottomPanel ToolBattleBottomPanel;

    private GameObject _stageBackground;
    private int _mp = 1000;

    public Transform CameraMoveTarget;

    private List<CardData> _cardCharacterDataList = new List<CardData>();
    private List<MonsterData> _monsterCharacterDataList = new List<MonsterData>();

    public CharacterManager CharacterManager { get; set; }

    /// <summary>
    /// Spawn-point indexes already taken by monsters in the current round; the set is cleared once
    /// every point has been used.
    /// </summary>
    private Dictionary<int, bool> _monsterPositionCheck = new Dictionary<int, bool>();

    private bool _screenDrag = false;
    private Vector3 _startPos = Vector3.zero;

    public class Message_Background
    {
        public int Local;
        public int Area;
        public int Stage;
        public int Wave;
        public int Difficulty;
        public Type_StageTime Time;
    }

    public class Message_ChangeCard
    {
        public int Index;
        public int Slot;
    }

    /// <summary>
    /// Five null entries make slot indexes 0 to 4 valid before any party is set.
    /// </summary>
    private void Start()
    {
        for (int i = 0; i < 5; i++)
        {
            _cardCharacterDataList.Add(null);
            _monsterCharacterDataList.Add(null);
        }
    }

    /// <summary>
    /// While the left button is held, each frame pans the camera along x by the mouse's horizontal
    /// movement, scaled by frame time.
    /// </summary>
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            _screenDrag = true;
            _startPos = Input.mousePosition;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            _screenDrag = false;
        }

        if (_screenDrag)
        {
            // Moves of half a pixel or less leave _startPos unchanged, so slow drags add up until
            // they pass the threshold.
            if (0.5f < Mathf.Abs(_startPos.x - Input.mousePosition.x))
            {
                float distance = (_startPos.x - Input.mousePosition.x);

                // Example: the mouse goes from x 300 to 280 with deltaTime 0.02, so distance is 20
                // × 0.02 = 0.4 and the camera moves 0.4 right as the pointer moves left.
                distance *= Time.deltaTime;

                Vector3 pos = Camera.main.transform.localPosition;
                pos.x += distance;

                Camera.main.transform.localPosition = pos;
                _startPos = Input.mousePosition;
            }
        }
    }

    private void SetStage()
    {
        // 카드
        transform.root.BroadcastMessage(MessageID.StageMsg.OnCard.ToString());
    }

    private void Background_ChangeBackground(Message_Background message_Background)
    {
        // Each field is zero-padded to two digits, so Local 1, Area 2 and Stage 3 give "4010203".
        string stage = string.Format("4{0:00}{1:00}{2:00}", message_Background.Local, message_Background.Area, message_Background.Stage);
        string time = null;

        switch (message_Background.Time)
        {
            case Type_StageTime.Afternoon:
                time = "a";
                break;
            case Type_StageTime.Night:
                time = "n";
                break;
            default:
                time = "m";
                break;
        }

        // Wave 2 at Night gives "_2n", making the resource name "4010203_2n"; Difficulty is not
        // part of the name.
        string wave = "_" + message_Background.Wave + time;

        if (null != _stageBackground)
        {
            Destroy(_stageBackground);
        }

        _stageBackground = Singleton<ResourceManager>.Instance.GetGameObject(ResourceType.GameObject.StageBackground, stage + wave);
    }

    private void SpendMp(int value)
    {
        transform.root.BroadcastMessage(MessageID.StageMsg.UpdateMp.ToString(), _mp);
    }

    private void ChangeCard(Message_ChangeCard changeCard)
    {
    }

    /// <summary>
    /// A second click on a slot whose character is already spawned creates no new one: a character
    /// with Hp 0 or less is summoned again, and any other gains one guts level.
    /// </summary>
    public void SummonCard(int index)
    {
        CardData cardData = _cardCharacterDataList[index];
        if (cardData == null)
        {
            return;
        }

        CardCharacter character = GetCardCharacter(cardData.Index);
        if (null != character)
        {
            if (0 >= character.Hp)
            {
                CharacterManager.SummonCharacter(character);
            }
            else
            {
                character.UpgradeGuts(1);
            }

            return;
        }

        // On the first summon for this card, the character is built from the card's prefab and
        // placed at the card position whose child index equals the slot index. It is then
        // registered, summoned and bound to the slot's HP display.
        GameObject newCharacter = Singleton<ResourceManager>.Instance.GetGameObject(ResourceType.GameObject.CardCharacter, cardData.Index.ToString());
        character = newCharacter.AddComponent<CardCharacter>();
        character.CardData = cardData;
        character.transform.parent = Characters;
        character.SlotIndex = index;
        character.ChangeState(CardCharacter.State.Run, true);
        character.Position = CardPostions.GetChild(index).position;

        CharacterManager.AddCardCharacter(character);
        CharacterManager.SummonCharacter(character);

        ToolBattleBottomPanel.SetCardCharacterHpUI(index, character);
    }

    /// <summary>
    /// Each click spawns another pooled monster at a random spawn point not yet used in this round.
    /// </summary>
    public void SummonMonster(int index)
    {
        MonsterData monsterData = _monsterCharacterDataList[index];
        if (monsterData == null)
        {
            return;
        }

        Transform obj = Singleton<ResourceManager>.Instance.Spawn(ResourceType.GameObjectPool.MonsterCharacter, monsterData.Index.ToString());
        if (null == obj)
        {
            return;
        }

        // A pooled object may already carry the component from an earlier spawn, so the existing
        // one is reused.
        MonsterCharacter character = obj.gameObject.GetComponent<MonsterCharacter>();
        if (null == character)
        {
            character = obj.gameObject.AddComponent<MonsterCharacter>();
        }

        character.transform.parent = Characters;
        character.MonsterData = monsterData;

        if (0 < character.transform.childCount)
        {
            character.transform.GetChild(0).gameObject.SetActive(false);
        }

        character.DropGold = 10;
        character.DropGuildStuff = 10;
        character.ChangeState(MonsterCharacter.State.Run, true);

        int randMonster = 0;

        // Example: with three spawn points, the fourth spawn finds three keys and clears them, so
        // a point is reused only after all three have been taken.
        if (MonsterPostions.childCount <= _monsterPositionCheck.Count)
        {
            _monsterPositionCheck.Clear();
        }

        // Retries random picks until one is free; the clear above guarantees a free index whenever
        // there is at least one spawn point.
        while (true)
        {
            randMonster = Random.Range(0, MonsterPostions.childCount);

            if (false == _monsterPositionCheck.ContainsKey(randMonster))
            {
                _monsterPositionCheck.Add(randMonster, true);
                break;
            }
        }

        Vector3 pos = MonsterPostions.GetChild(randMonster).position;

        character.Position = pos;
        character.name = "Monster_" + index;

        CharacterManager.AddMonsterCharacter(character);
    }

    /// <summary>
    /// After this, GetCardCharacter finds nothing, so the next SummonCard builds fresh characters.
    /// </summary>
    public void ResetCharacters()
    {
        Singleton<ResourceManager>.Instance.DestroyResource(ResourceType.GameObjectPool.CardCharacter);
        CharacterManager.CardCharacterList.Clear();

        Singleton<ResourceManager>.Instance.DestroyResource(ResourceType.GameObjectPool.MonsterCharacter);
        CharacterManager.MonsterCharacterList.Clear();
    }

    /// <summary>
    /// Empty slots become 0, so a party of [null, card 101] returns [0, 101].
    /// </summary>
    public List<int> GetCardParty()
    {
        List<int> party = new List<int>();

        for (int i = 0; i < _cardCharacterDataList.Count; i++)
        {
            party.Add(_cardCharacterDataList[i] == null ? 0 : _cardCharacterDataList[i].Index);
        }

        return party;
    }

    /// <summary>
    /// The first loop indexes the current list by party position, so party must be no longer than
    /// that list. It sets Level to 1 on each card data about to be replaced.
    /// </summary>
    public void SetCardParty(List<int> party)
    {
        for (int i = 0; i < party.Count; i++)
        {
            if (null != _cardCharacterDataList[i])
            {
                _cardCharacterDataList[i].Level = 1; ;
            }
        }

        // The list is cleared and refilled rather than replaced, so the bottom panel still holds
        // the same object after SetCardSlotData.
        _cardCharacterDataList.Clear();

        CardData cardData = null;

        // Whatever TryGetData returns for each id is stored, nulls included, so slot positions
        // match party positions.
        for (int i = 0; i < party.Count; i++)
        {
            cardData = LocalDataManager.Instance.TryGetData<CardData>(LocalDataManager.Type.Card, party[i]);
            _cardCharacterDataList.Add(cardData);
        }

        ToolBattleBottomPanel.SetCardSlotData(_cardCharacterDataList);
    }


    public List<int> GetMonsterParty()
    {
        List<int> party = new List<int>();

        for (int i = 0; i < _monsterCharacterDataList.Count; i++)
        {
            party.Add(_monsterCharacterDataList[i] == null ? 0 : _monsterCharacterDataList[i].Index);
        }

        return party;
    }

    /// <summary>
    /// Same flow as SetCardParty, except that each replaced monster data has Size set to 0.
    /// </summary>
    public void SetMonsterParty(List<int> party)
    {
        for (int i = 0; i < party.Count; i++)
        {
            if (null != _monsterCharacterDataList[i])
            {
                _monsterCharacterDataList[i].Size = 0; ;
            }
        }

        _monsterCharacterDataList.Clear();

        MonsterData MonsterData = null;

        for (int i = 0; i < party.Count; i++)
        {
            MonsterData = LocalDataManager.Instance.TryGetData<MonsterData>(LocalDataManager.Type.Monster, party[i]);
            _monsterCharacterDataList.Add(MonsterData);
        }

        ToolBattleBottomPanel.SetMonsterSlotData(_monsterCharacterDataList);
    }

    private void CreateCardCharacters(List<CardData> cardDataList)
    {
    }

    private void UpdateMp(int value)
    {
    }

    private void SetGainCoin(int value)
    {
    }

    private void SetMonsterCount(int count)
    {
    }

    private void SetGainGuildStuff(int value)
    {
    }

    private void UpdateCardCharacterData()
    {
        for (int i = 0; i < CharacterManager.CardCharacterList.Count; i++)
        {
            if (CharacterManager.CardCharacterList[i].CurrentState == CardCharacter.State.Run)
            {
                CharacterManager.CardCharacterList[i].ChangeState(BaseCharacter.State.Run, true);
            }
        }
    }

    /// <summary>
    /// Linear search on CardData.Index that returns the first match or null. Every entry is cast to
    /// CardCharacter, so the list must hold only card characters.
    /// </summary>
    public CardCharacter GetCardCharacter(int index)
    {
        for (int i = 0; i < CharacterManager.CardCharacterList.Count; i++)
        {
            if (index == ((CardCharacter)(CharacterManager.CardCharacterList[i])).CardData.Index)
            {
                return (CardCharacter)(CharacterManager.CardCharacterList[i]);
            }
        }

        return null;
    }
}
