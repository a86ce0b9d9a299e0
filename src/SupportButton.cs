/*
 * Shows a support-summon button whose On state tracks affordability. UpdateMp turns it on only
 * when the stored cost fits the current MP and at least one supporter remains. The count and cost
 * setters arrive as messages and recompute that state through UpdateCharacterCount.
 * OnSummonSupporter acts only while On is active: it broadcasts SpendMp with the cost, then
 * SummonSupporter, and plays a sound and the touch effect.
 */
using UnityEngine;

public class SupportButton : MonoBehaviour
{
    public UILabel CharacterCount;
    public UILabel CostValue;
    public GameObject On;
    public GameObject OnPaticle;
    public UITextureAnimation TouchEffect;

    private int _checkCost;
    private int _checkMp;

    private int _characterCount;
    private int _characterMaxCount;

    private void Awake()
    {
        SetSupportEanble(false);
        TouchEffect.gameObject.SetActive(false);
    }

    private void OnPotentialButton()
    {
        gameObject.SetActive(false);
    }

    private void SetSupportEanble(bool value)
    {
        On.SetActive(value);
        OnPaticle.SetActive(value);
    }

    private void SetSupportCost(int value)
    {
        CostValue.text = value.ToString();
        _checkCost = value;
    }

    public void UpdateMp(int mp)
    {
        _checkMp = mp;

        // For example, cost 30 with mp 25 disables the button, and cost 30 with mp 40 but zero
        // supporters also disables it.
        if (_checkCost > mp || 0 >= _characterCount)
        {
            SetSupportEanble(false);
        }
        else
        {
            SetSupportEanble(true);
        }
    }

    private void SetSupporterCount(int value)
    {
        _characterCount = value;
        UpdateCharacterCount();
    }

    private void SetSupporterMaxCount(int value)
    {
        _characterMaxCount = value;
        UpdateCharacterCount();
    }

    private void UpdateCharacterCount()
    {
        // D2 pads to two digits, so 3 and 10 give "03 / 10"; larger counts are shown in full.
        CharacterCount.text = string.Format("{0:D2} / {1:D2}", _characterCount, _characterMaxCount);
        // Reruns the MP check with the last known MP, so a count change updates the button without
        // waiting for a new MP value.
        UpdateMp(_checkMp);
    }

    public void OnSummonSupporter()
    {
        if (On.activeSelf)
        {
            transform.root.BroadcastMessage(MessageID.StageMsg.SpendMp.ToString(), _checkCost);
            transform.root.BroadcastMessage(MessageID.StageMsg.SummonSupporter.ToString());
            Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Potential);
            TouchEffect.gameObject.SetActive(true);
            TouchEffect.Play();
        }
    }
}
