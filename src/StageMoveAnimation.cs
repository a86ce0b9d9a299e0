/*
 * Slides a sprite leftward across the stage with DOTween when its Start runs. Front tweens x
 * straight to -10 over a random duration. FrontZigzag builds a four-point path that steps left
 * while alternating up and down, and re-runs Start when the path ends, so the zigzag carries on
 * from wherever it stopped. Each rerun checks the position first, so the object deactivates itself
 * once it is past x = -10.
 */
using UnityEngine;
using DG.Tweening;

public class StageMoveAnimation : MonoBehaviour
{
    public enum MoveType
    {
        Front,
        FrontZigzag,
    }

    public MoveType Type;

    public float MinDuration = 1.0f;
    public float MaxDuration = 1.0f;

	// Use this for initialization
	void Start ()
    {
        // Past the left edge the object is hidden instead of tweened; for FrontZigzag this is the
        // only way out of the Start/OnComplete loop.
        if (-10.0f > this.transform.position.x)
        {
            this.gameObject.SetActive(false);
            return;
        }

        // Picks a float between the two bounds, so the default bounds of 1 and 1 give a one-second
        // tween.
        float duration = Random.Range(MinDuration, MaxDuration);

        switch (Type)
        {
            case MoveType.Front:
                this.transform.DOMoveX(-10.0f, duration);
                break;
            case MoveType.FrontZigzag:
                Vector3[] path_list = new Vector3[4];

                //Tween Path Value Random
                if (0.5f >= Random.Range(0.0f, 1.0f))
                {
                    // Each point sits 1 to 3 units left of the previous one; in this branch y
                    // shifts down, up, down, up by at most 1 unit each time.
                    path_list[0] = transform.position;
                    path_list[0].x += Random.Range(-1.0f, -3.0f);
                    path_list[0].y += Random.Range(-1.0f, 0.0f);

                    path_list[1] = path_list[0];
                    path_list[1].x += Random.Range(-1.0f, -3.0f);
                    path_list[1].y += Random.Range(0.0f, 1.0f);

                    path_list[2] = path_list[1];
                    path_list[2].x += Random.Range(-1.0f, -3.0f);
                    path_list[2].y += Random.Range(-1.0f, 0.0f);

                    path_list[3] = path_list[2];
                    path_list[3].x += Random.Range(-1.0f, -3.0f);
                    path_list[3].y += Random.Range(0.0f, 1.0f);
                }
                else
                {
                    // Mirror phase of the branch above: y shifts up first, so roughly half the
                    // laps start rising instead of falling.
                    path_list[0] = transform.position;
                    path_list[0].x += Random.Range(-1.0f, -3.0f);
                    path_list[0].y += Random.Range(0.0f, 1.0f);

                    path_list[1] = path_list[0];
                    path_list[1].x += Random.Range(-1.0f, -3.0f);
                    path_list[1].y += Random.Range(-1.0f, 0.0f);

                    path_list[2] = path_list[1];
                    path_list[2].x += Random.Range(-1.0f, -3.0f);
                    path_list[2].y += Random.Range(0.0f, 1.0f);

                    path_list[3] = path_list[2];
                    path_list[3].x += Random.Range(-1.0f, -3.0f);
                    path_list[3].y += Random.Range(-1.0f, 0.0f);
                }

                // The linear path and ease keep the speed even between points, and
                // OnComplete(Start) rolls a fresh duration and path for every lap.
                this.transform.DOPath(path_list, duration, PathType.Linear, PathMode.Full3D, 10).SetEase(Ease.Linear).OnComplete(Start);
                break;
            default:
                break;
        }
	}
}
