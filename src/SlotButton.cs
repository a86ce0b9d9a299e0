/*
 * Drives one card slot in the stage UI. SetInfo binds a CardCharacter to the slot and fills in its
 * illustration, job, attribute, class frame and cost. Press and Release tell a drag from a tap: a
 * long vertical drag raises the slot (Run) or lowers it (Escape), and a short one goes to
 * ClickCard. The first accepted click spends MP and broadcasts a summon, and later clicks raise
 * guts. FixedUpdate polls the character's state to refresh HP, handle death and the Ready reset,
 * slide the slot toward its target Y and hide finished effects. UpdateMp gates clicks by comparing
 * the latest MP with the card's cost.
 */
using UnityEngine;

public class SlotButton : MonoBehaviour 
{
    public UITexture Frame;
    public UITexture FrameBorder;
    
	public GameObject Guts;
	public GameObject Cost;
	public UILabel GutsLabel;
	public UILabel CostLabel;	

    public UILabel HpLabel;
    public UITexture HpBar;
    public UITexture HpBarBack;

    public UITexture Job;
    public UITexture Attribute;
    public UI2DSprite Illustration;

	public GameObject NotMp;
    public UISpriteAnimation GutsUp;
    public UISpriteAnimation CardDownEffect;
    public UISpriteAnimation TouchEffect;    
    public GameObject SkillOn;
    public UISpriteAnimation Card4Effect;
    public UISpriteAnimation Card5Effect;
    public GameObject Card5AllEffect;

	public Texture[] FrameList;
    public Texture[] FrameBorderList;
    public Texture[] AttributeList;
    public Texture[] JobList;
    
    /// <summary>
    /// Set by UpdateMp. It is false while the last MP given is below the card's cost, which makes
    /// ClickCard ignore clicks.
    /// </summary>
    private bool _isClickEnable = true;
    private CardCharacter _cardCharacter;
    private CardData _cardData;
	/// <summary>
	/// Stays false until SetInfo binds a character. Press, Release and ClickCard return early while
	/// it is false, which also keeps them from touching a null _cardCharacter.
	/// </summary>
	private bool _isEnable;
	/// <summary>
	/// Becomes true once ClickCard has summoned the card, and is cleared on death and by
	/// ContinueStage. It decides whether a click summons or raises guts, and whether drags move the
	/// slot.
	/// </summary>
	private bool _isCharacterEnable;
    /// <summary>
    /// Set by ActionWaveClear and cleared by ActionWaveNotice. While it is true, ClickCard does
    /// nothing.
    /// </summary>
    private bool _CheckDirection;
	/// <summary>
	/// The last MP passed to UpdateMp, applied again after a click and on death.
	/// </summary>
	private int _checkMp;
    /// <summary>
    /// Holds the mouse position from Press, then Release overwrites it with the drag vector.
    /// </summary>
    private Vector3 _dragDir;

    // 이동 처리
    private float _positionY;
    /// <summary>
    /// The slot starts in the raised state, so the first SlotMove that does anything is a downward
    /// one.
    /// </summary>
    private bool _moveStateUp = true;
    private float _targetMoveY;
    /// <summary>
    /// With _moveSpeed at 200 per second and a 0.02 s fixed step, each step moves 4 units. The
    /// 22-unit drop finishes on the sixth step, which overshoots to 24 and is snapped back to the
    /// target.
    /// </summary>
    private float _moveY = 22;
    private float _moveSpeed = 200f;
    private bool _moveEnable;
    private bool _CheckGutsUpAnimation;
    private Vector3 _basePosition;

    /// <summary>
    /// Hides the effect objects and the data widgets so an unbound slot shows only its frame. It
    /// also records the raised Y that SlotMove returns to and the full position that ContinueStage
    /// restores.
    /// </summary>
    void Awake()
    {
        GutsUp.gameObject.SetActive(false);
        TouchEffect.gameObject.SetActive(false);
        NotMp.gameObject.SetActive(false);
        CardDownEffect.gameObject.SetActive(false);

        Guts.SetActive(false);
        Cost.SetActive(false);
        GutsLabel.gameObject.SetActive(false);
        CostLabel.gameObject.SetActive(false);
        Job.gameObject.SetActive(false);
        Attribute.gameObject.SetActive(false);
        Illustration.gameObject.SetActive(false);
        
        GutsLabel.text = "0";
        CostLabel.text = "0";
        HpLabel.text = "0";
        
        SetVisibleHp(false);

        _positionY = transform.localPosition.y;
        Card4Effect.gameObject.SetActive(false);
        Card5Effect.gameObject.SetActive(false);
        Card5AllEffect.SetActive(false);
        SkillOn.SetActive(false);

        _basePosition = transform.localPosition;
    }
	
	void FixedUpdate() 
    {
		if (null != _cardCharacter) 
		{
			if (_isCharacterEnable) 
			{
			    // On the step the character is first seen dead, the bar is zeroed and the slot is
			    // marked unsummoned. UpdateMp then runs again with the last MP so the NotMp
			    // overlay and the click gate match once more.
			    if (_cardCharacter.CurrentState == BaseCharacter.State.Die) {
			        HpBar.fillAmount = 0;
			        _isCharacterEnable = false;
			        UpdateMp(_checkMp);
			        UpdateHp();
			    }
			    else {
                    UpdateHp();
			    }
			}
			else if (_cardCharacter.CurrentState == BaseCharacter.State.Ready) {
				UpdateGustAndCost(false);
				SetVisibleHp(false);
			}
		}

        // Moves toward _targetMoveY at _moveSpeed units per second. Once the target is reached or
        // passed, Y is clamped to it and movement stops.
        if (_moveEnable) {
            if (_moveStateUp) {
                Vector3 position = this.transform.localPosition;
                position.y += Time.fixedDeltaTime * _moveSpeed;
                this.transform.localPosition = position;
                if (_targetMoveY <= transform.localPosition.y) {
                    _moveEnable = false;
                    transform.localPosition = new Vector3(transform.localPosition.x, _targetMoveY, transform.localPosition.z);
                }
            }
            else {
                Vector3 position = this.transform.localPosition;
                position.y -= Time.fixedDeltaTime * _moveSpeed;
                this.transform.localPosition = position;
                if (_targetMoveY >= transform.localPosition.y) 
                {
                    // Only the downward move ends with the card-down effect.
                    CardDownEffect.gameObject.SetActive(true);                    
                    CardDownEffect.ResetToBeginning();
                    CardDownEffect.Play();

                    _moveEnable = false;
                    transform.localPosition = new Vector3(transform.localPosition.x, _targetMoveY, transform.localPosition.z);
                }
            }
        }

        // GutsUp is hidden on the first step after it stops playing.
        if (_CheckGutsUpAnimation) {
            _CheckGutsUpAnimation = GutsUp.isPlaying;
            if (!_CheckGutsUpAnimation) {
                GutsUp.gameObject.SetActive(false);
            }
        }

        if (!TouchEffect.isPlaying) {
            TouchEffect.gameObject.SetActive(false);
        }

        // The effect is reset before it is hidden so the next activation starts from its first
        // frame.
        if (this.CardDownEffect.gameObject.activeSelf && !this.CardDownEffect.isPlaying)
        {
            this.CardDownEffect.ResetToBeginning();
            this.CardDownEffect.gameObject.SetActive(false);
        }

	}

	
	/// <summary>
	/// Records where the press started for Release to measure against; SetInfo must have run first.
	/// </summary>
	public void Press() 
	{
        if (!_isEnable) {
            return;
        }

        if (_cardCharacter.CurrentState == BaseCharacter.State.Die) {
            return;
        }

        _dragDir = Input.mousePosition;
	}
	
	
	public void Release() 
	{
        if (!_isEnable) {
            return;
        }

        if (_cardCharacter.CurrentState == BaseCharacter.State.Die) {
            return;
        }

        // Example: a press at (100,100) and a release at (100,150) give a delta of (0,50). Its
        // squared length is 2500, above 2000, and its dot with up is 50, above 0, so the slot
        // moves up. A delta of (10,20) has a squared length of 500 and counts as a click. The
        // threshold is about 44.7 pixels.
        _dragDir = Input.mousePosition - _dragDir;        
        if (2000f < Vector3.SqrMagnitude(_dragDir)) {
            // Long drags on an unsummoned card are ignored entirely, neither moving the slot nor
            // clicking.
            if (_isCharacterEnable) {
                if (0f < Vector3.Dot(Vector3.up, _dragDir)) {
                    SlotMove(true);
                }
                else {
                    SlotMove(false);
                }
            }
        }
        else {
            ClickCard();
        }
	}

    /// <summary>
    /// Asking for the current direction does nothing. Otherwise the slot starts moving, and the
    /// character switches to Run when raised or to Escape when lowered 22 units below _positionY.
    /// </summary>
    public void SlotMove(bool up) {
        if (_moveStateUp == up) {
            return;
        }

        _moveStateUp = up;
        _moveEnable = true;

        // up == true
        if (_moveStateUp) {
            _targetMoveY = _positionY;
            _cardCharacter.ChangeState(BaseCharacter.State.Run, false);
        }
        // up == false
        else {
            _targetMoveY = _positionY - _moveY;
            _cardCharacter.ChangeState(BaseCharacter.State.Escape, false);
        }
    }

	/// <summary>
	/// Binds both ways: the slot keeps the character and its CardData, and the character gets this
	/// slot in its SlotButton field.
	/// </summary>
	public void SetInfo(CardCharacter character)
	{
		if (null == character) 
		{
			return;
		}
		
		_cardCharacter = character;
		_cardData = character.CardData;
		_cardCharacter.SlotButton = this;
		
	    Illustration.gameObject.SetActive(true);
        Illustration.sprite2D = Singleton<ResourceManager>.Instance.GetSprite(ResourceType.Sprite.CardIllustration_Square, _cardData.Index.ToString());        
        // Sets the widget height to keep the sprite's aspect ratio at the current width. Bounds of
        // 2 by 3 units become 200 by 300, so a widget 150 wide gets a height of 225.
        Vector2 spriteSize = Illustration.sprite2D.bounds.size * 100.0f;
	    float height = spriteSize.y * Illustration.width / spriteSize.x;
	    Illustration.height = (int)height;

        // The lookup tables are offset: AttackType value 2, Attribute value 1 and Class 1 each map
        // to element 0. A value below those offsets or past the array end throws
        // IndexOutOfRangeException.
        Job.mainTexture = JobList[(int)_cardData.AttackType - 2];
        Attribute.mainTexture = AttributeList[(int)_cardData.Attribute - 1];
        Frame.mainTexture = FrameList[_cardData.Class - 1];
	    FrameBorder.mainTexture = FrameBorderList[_cardData.Class - 1];

        if (null != FrameBorderList[_cardData.Class - 1]) {
            FrameBorder.mainTexture = FrameBorderList[_cardData.Class - 1];
        }

	    // Class 4 and class 5 cards get their extra effects; other classes keep them hidden from
	    // Awake.
	    switch (_cardData.Class)
	    {
	        case 4:
	            this.Card4Effect.gameObject.SetActive(true);
	            break;

            case 5:
                this.Card5Effect.gameObject.SetActive(true);
                this.Card5AllEffect.SetActive(true);
                break;
	    }

		Guts.SetActive(true);
		Cost.SetActive(true);
		GutsLabel.gameObject.SetActive(true);
		CostLabel.gameObject.SetActive(true);
		Job.gameObject.SetActive(true);
		Attribute.gameObject.SetActive(true);

		// Until the card is summoned, guts shows "-" and only the cost is real.
		UpdateGustAndCost(false);

		_isEnable = true;
		_isCharacterEnable = false;

        // A nonzero PetId turns the skill marker on when the card is bound.
        if (0uL < _cardData.PetId) {
            FinishSkillCoolTime(_cardData.Index);            
        }		
	}
	
	
	/// <summary>
	/// Checks the wave pause, the binding, the MP gate and death, in that order, before acting.
	/// </summary>
	public void ClickCard() 
	{
	    if (_CheckDirection) {
	        return;
	    }

		if (!_isEnable) {
			return;
		}

        if (!_isClickEnable) {
            return;
        }

        if (_cardCharacter.CurrentState == BaseCharacter.State.Die) {
            return;
        }

        // SpendMp is broadcast with the cost on every accepted click, whether the click summons or
        // raises guts.
        transform.root.BroadcastMessage(MessageID.StageMsg.SpendMp.ToString(), _cardCharacter.Cost);

        if (false == _isCharacterEnable)
        {
            _isCharacterEnable = true;
            transform.root.BroadcastMessage(MessageID.StageMsg.SummonCharacter.ToString(), _cardCharacter);
            Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Card_Summon);
            
            TouchEffect.gameObject.SetActive(true);            
            TouchEffect.ResetToBeginning();
            TouchEffect.Play();
        }
        else if (_cardCharacter.IsEnable || _cardCharacter.CurrentState == BaseCharacter.State.Escape) {
            _CheckGutsUpAnimation = true;
            GutsUp.gameObject.SetActive(true);
            GutsUp.ResetToBeginning();
            GutsUp.Play();
            
            _cardCharacter.UpgradeGuts(1);
            Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Gut);
            transform.root.BroadcastMessage(MessageID.StageMsg.GutsUp.ToString(), SendMessageOptions.DontRequireReceiver);
        }

		UpdateGustAndCost(true);
        SetVisibleHp(true);
		// Applies the click gate again using the last known MP.
		UpdateMp(_checkMp);
	}
	
	
	
	/// <summary>
	/// Example with a cost of 5: mp 3 shows NotMp and blocks clicks, while mp 5 or more hides it
	/// and allows them. Before a character is bound, the call returns without storing mp.
	/// </summary>
	public void UpdateMp(int mp)
	{
		if (null == _cardCharacter) 
		{
			return;
		}
		
		Illustration.color = Color.white;
		
		if (mp < _cardCharacter.Cost) {
		    NotMp.gameObject.SetActive(true);
            _isClickEnable = false;
		}
		else {
		    NotMp.gameObject.SetActive(false);
            _isClickEnable = true;
		}

        _checkMp = mp;		
	}

    /// <summary>
    /// Hp 30 of MaxHp 120 fills a quarter of the bar. Hp of zero or below shows an empty bar and
    /// "0".
    /// </summary>
    private void UpdateHp() {
        if (null == _cardCharacter) {
            return;
        }

        if (0 < _cardCharacter.Hp) {
            
            float value = ((float)_cardCharacter.Hp / (float)_cardCharacter.MaxHp);

            HpBar.fillAmount = value;
            HpLabel.text = _cardCharacter.Hp.ToString();
        }
        else {
            HpBar.fillAmount = 0;
            HpLabel.text = "0";
        }
    }

    public void SetVisibleHp(bool visible)
	{
		HpBar.gameObject.SetActive(visible);
		HpBarBack.gameObject.SetActive(visible);
		HpLabel.gameObject.SetActive(visible);
	}	
	

	/// <summary>
	/// Cost is shown either way, but guts shows the real value only when enable is true and "-"
	/// otherwise. Nothing changes before a character is bound.
	/// </summary>
	public void UpdateGustAndCost(bool enable)
	{
		if (null != _cardCharacter) 
		{
			if (enable) {
				GutsLabel.text = _cardCharacter.Guts.ToString();
				CostLabel.text = _cardCharacter.Cost.ToString();
			}
			else {
				GutsLabel.text = "-";
				CostLabel.text = _cardCharacter.Cost.ToString();
			}
		}
	}

    public void ActionWaveClear() {
        _CheckDirection = true;
    }
    public void ActionWaveNotice() {
        _CheckDirection = false;
    }

    /// <summary>
    /// Both methods toggle SkillOn only when the card index matches this slot's card, so a notice
    /// for another card is ignored.
    /// </summary>
    private void StartSkillCoolTime(int cardIndex) {
        if (_cardData.Index == cardIndex) {
            SkillOn.SetActive(false);
        }
    }

    private void FinishSkillCoolTime(int cardIndex) {
        if (_cardData.Index == cardIndex) {
            SkillOn.SetActive(true);            
        }
    }

    /// <summary>
    /// Returns the slot to its Awake position and to the unsummoned, raised state, with HP hidden
    /// and guts shown as "-".
    /// </summary>
    private void ContinueStage()
    {
        transform.localPosition = _basePosition;
        UpdateGustAndCost(false);
        SetVisibleHp(false);
        HpBar.fillAmount = 0f;
        
        _isCharacterEnable = false;
        _moveStateUp = true;
    }
}
