/*
 * HP bar that follows the main character. It stays hidden until SetMainCharacterHpBar gives it a
 * character; from then on, each frame it copies HP into the fill and label and moves just above
 * the character. When the character dies, or DisableMainCharacterHpBar passes null, it hides and
 * drops the reference, so only a new call brings it back.
 */
using DG.Tweening;
using UnityEngine;

public class MainCharacterHpBar : MonoBehaviour
{
    public GameObject BarBack;
    public UITexture Bar;
    public UILabel Label;

    private UserCharacter _mainCharacter;

    private Vector3 _characterPos;

    void Start()
    {
        _mainCharacter = null;

        Disable();
    }

    void SetMainCharacterHpBar(UserCharacter mainCharacter)
    {
        _mainCharacter = mainCharacter;

        if (null != _mainCharacter)
        {
            Enable();
        }
        else
        {
            Disable();
        }
    }

    void Update()
    {
        if (null != _mainCharacter)
        {
            if (_mainCharacter.CurrentState != BaseCharacter.State.Die)
            {
                Enable();

                UpdateHp();
                UpdatePosition();
            }
            else
            {
                Disable();

                // Clearing the reference stops Update from re-enabling the bar on a later frame.
                _mainCharacter = null;
            }
        }
    }

    private void UpdateHp()
    {
        // Zero or negative HP shows an empty bar and "0" rather than a negative ratio.
        if(0 >= _mainCharacter.Hp)
        {
            Bar.fillAmount = 0f;
            Label.text = "0";
            return;
        }

        // Example: 45 of 120 HP gives a fill of 0.375 and the label "45".
        float hpRate = (float)_mainCharacter.Hp / _mainCharacter.MaxHp;
        if(0f < hpRate)
        {
            Bar.fillAmount = hpRate;
            Label.text = _mainCharacter.Hp.ToString();
        }
    }

    private void UpdatePosition()
    {
        _characterPos = _mainCharacter.transform.position;
        // Only x is made camera-relative; y is raised 0.2 above the character and z is kept.
        _characterPos.x -= Camera.main.transform.position.x;
        _characterPos.z = _mainCharacter.transform.position.z;
        _characterPos.y += 0.2f;
        transform.position = _characterPos;
    }

    private void Enable()
    {
        BarBack.SetActive(true);
        Bar.gameObject.SetActive(true);
        Label.gameObject.SetActive(true);
    }

    private void Disable()
    {
        BarBack.SetActive(false);
        Bar.gameObject.SetActive(false);
        Label.gameObject.SetActive(false);
    }

    private void DisableMainCharacterHpBar()
    {
        SetMainCharacterHpBar(null);
    }
}
