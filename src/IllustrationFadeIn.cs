/*
 * Fades a set of direct-child sprites from transparent to white while hiding the other child
 * objects, then shows those objects again after the fade. StartFadeIn prepares the sprites and
 * hides the rest. Start, which Unity runs once, tweens the sprites with DOTween over half a second
 * and schedules the reveal. StartFadeIn therefore has an effect only if it is called before this
 * component's Start runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class IllustrationFadeIn : MonoBehaviour {

    private List<SpriteRenderer>   _spriteRenderer = new List<SpriteRenderer>();

    public void StartFadeIn() {
        SpriteRenderer[]    list = GetComponentsInChildren <SpriteRenderer>(true);
        
        if (0 < list.Length) {
            for (int i = 0; i < list.Length; i++) {
                // Only renderers whose parent is this object are faded; deeper renderers are
                // handled as ordinary children.
                if (transform == list[i].transform.parent) {
                    list[i].color = new Color(1, 1, 1, 0);
                    _spriteRenderer.Add(list[i]);
                }
            }

            SetVisibleChild(false);
        }
    }
    
    private void Start () {
        if (0 < _spriteRenderer.Count) {
            for (int i = 0; i < _spriteRenderer.Count; i++) {
                _spriteRenderer[i].DOColor(Color.white, 0.5f);
            }
            
            // The delay equals the tween length, so the hidden parts appear when the fade ends.
            StartCoroutine(VisibleChild(0.5f));
        }
    }

    /// <summary>
    /// Toggles the direct children that are not faded sprites, plus every child of each faded
    /// sprite, while the faded sprites themselves stay active.
    /// </summary>
    private void SetVisibleChild(bool visible) {
        bool    exist = true;
        
        for (int i = 0; i < transform.childCount; i++) {
            exist = true;

            for (int j = 0; j < _spriteRenderer.Count; j++) {
                if (transform.GetChild(i) == _spriteRenderer[j].transform) {
                    exist = false;
                    break;
                }
            }
            
            if (exist) {
                transform.GetChild(i).gameObject.SetActive(visible);
            }
        }

        for (int i = 0; i < _spriteRenderer.Count; i++) {
            for (int j = 0; j < _spriteRenderer[i].transform.childCount; j++) {
                _spriteRenderer[i].transform.GetChild(j).gameObject.SetActive(visible);
            }
        }
    }
    
    private IEnumerator VisibleChild(float delay) {
        yield return new WaitForSeconds(delay);
        
        SetVisibleChild(true);
    }
}
