/*
 * Animates a wave-clear banner each time the object is enabled. It slides in from the right while
 * stretching vertically, drifts slightly, then slides out to the left while flattening. When the
 * sequence completes it broadcasts FinishActionWaveClear to the root hierarchy and deactivates
 * itself.
 */
using UnityEngine;
using DG.Tweening;

public class StageWaveClearTween : MonoBehaviour
{
    private void OnEnable()
    {
        // Resets position and scale on every enable, so each activation replays the banner from
        // off-screen right.
        transform.localPosition = new Vector3(1200.0f, 0.0f, 0.0f);
        transform.localScale = new Vector3(1.0f, 0.2f, 1.0f);

        Sequence sequence = DOTween.Sequence();

        // SetUpdate(true) runs every tween on unscaled time, so the banner still moves while
        // Time.timeScale is zero.
        sequence.Append(transform.DOLocalMoveX(0.0f, 0.8f).SetEase(Ease.InQuad).SetUpdate(true));
        // Join runs this scale tween alongside the move above; the whole sequence lasts 0.8 + 1.5
        // + 0.7 = 3.0 seconds.
        sequence.Join(DOTween.To(UpdateScale, 0.2f, 1.0f, 0.8f).SetEase(Ease.InQuad).SetUpdate(true));
        sequence.Append(transform.DOLocalMoveX(-30.0f, 1.5f).SetEase(Ease.Linear).SetUpdate(true));

        sequence.Append(transform.DOLocalMoveX(-1200.0f, 0.7f).SetEase(Ease.OutQuad).SetUpdate(true));
        sequence.Join(DOTween.To(UpdateScale, 1.0f, 0.2f, 0.7f).SetEase(Ease.OutQuad).SetUpdate(true));

        sequence.OnComplete(EndMove);
    }

    private void EndMove()
    {
        transform.root.BroadcastMessage(MessageID.StageMsg.FinishActionWaveClear.ToString());
        gameObject.SetActive(false);
    }

    private void UpdateScale(float scale)
    {
        transform.localScale = new Vector3(1.0f, scale, 1.0f);
    }
}
