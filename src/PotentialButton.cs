/*
 * A potential-upgrade button whose lit state (On and OnPaticle) depends on MP compared with the
 * stored cost. SetPotentialCost stores the cost, and a negative value marks the maximum. UpdateMp
 * then lights the button only when the cost is not at maximum and mp covers the cost. Unity's
 * SendMessage and BroadcastMessage can call the private setters by name. A tap while lit
 * broadcasts UpgradePotential, plays a sound and starts the touch effect, which Update rewinds and
 * hides once it stops playing.
 */
using UnityEngine;

public class PotentialButton : MonoBehaviour
{
    public UILabel Level;
    public UILabel MpValue;
    public UILabel CostValue;

    public GameObject On;
    public GameObject OnPaticle;
    
    public UITextureAnimation TouchEffect;

    /// <summary>
    /// _checkCost starts at 0, so before any cost is set, any mp of 0 or more lights the button.
    /// </summary>
    private int _checkCost;
    private bool _max;

    void Awake()
    {
        SetPotentialEanble( false );
        TouchEffect.gameObject.SetActive(false);
    }

    void OnSupportButton()
    {
        // 타겟터치 사용하면 이벤트를 받지 못한다.
        gameObject.SetActive(false);
    }

    void Update()
    {
        // Runs every frame and hides the effect while idle, leaving it rewound for the next Play.
        if( false == TouchEffect.IsPlaying )
        {
            TouchEffect.ResetToBeginning();
            TouchEffect.gameObject.SetActive(false);
        }
    }

    private void SetPotentialLevel(int value)
    {
        Level.text = "Lv. " + value;
    }

    private void SetPotentialMp(float value)
    {
        MpValue.text = value.ToString("F1");
    }

    private void SetPotentialCost(int value)
    {
        // Example: -1 shows "-" and sets _max, and the previous _checkCost is kept.
        if( 0 > value) // 최대치
        {
            CostValue.text = "-";
            _max = true;
        }
        else
        {
            _checkCost = value;
            CostValue.text = value.ToString();
            _max = false;
        }
    }

    private void SetPotentialEanble(bool value)
    {
        On.SetActive( value );
        OnPaticle.SetActive( value );
    }

    public void UpdateMp(int mp)
    {
        if( _max )
        {
            // 잠금상태, 최대치
            SetPotentialEanble(false);
        }
        else
        {
            // Example: with a cost of 30, mp 29 turns the button off and mp 30 turns it on.
            if( _checkCost > mp )
            {
                // MP부족
                SetPotentialEanble(false);
            }
            else
            {
                // 할수 있음
                SetPotentialEanble(true);
            }
        }
    }

    public void OnUpgradePotential()
    {
        // The tap is gated on On being active, so taps do nothing while MP is short or the maximum
        // is reached.
        if( On.activeSelf )
        {
            transform.root.BroadcastMessage(MessageID.StageMsg.UpgradePotential.ToString());

            Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Potential);

            TouchEffect.gameObject.SetActive(true);
            TouchEffect.Play();
        }
    }
}
