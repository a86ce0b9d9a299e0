/*
 * Runs one sprite of SkillEffect's swarm. Update counts Delay down in unscaled time and calls Play
 * when it reaches zero; Play builds a curved three-point path to EndPos and starts iTween move,
 * shrink and fade tweens, all ignoring the time scale. Finish despawns the sprite and asks
 * SkillEffect for a replacement unless Remove is set. SkillEffect.Create sets every property
 * before the delay runs out.
 */
using UnityEngine;
using PathologicalGames;

public class SkillEffectObject : MonoBehaviour
{
    public SkillEffect SkillEffect { get; set; }
    public Vector3 EndPos { get; set; }
    public float Delay { get; set; }
    public float PlayTime { get; set; }
    public float Scale { get; set; }
    public float FinalScaleRate { get; set; }
    public float EndAlpha { get; set; }
    public bool Remove { get; set; }
    private SpriteRenderer _spriteRenderer;
    private Color _color;
    public void Play()
    {
        Remove = false;
        _spriteRenderer = GetComponent<SpriteRenderer>();
        _color = _spriteRenderer.color;
        
        // Example: from (0, 0) to (4, 0), temp is (1, 0), distance 2, middle (2, 0), offset (0,
        // 1), per1 (2, 1), per2 (3.6, 1), so the path bows sideways before reaching (4, 0).
        Vector3 temp = (EndPos - transform.position);
        temp.Normalize();
        float distance = Vector3.Distance(EndPos,  transform.position) / 2f;
        Vector3 middle = transform.position + (temp * distance);
        Vector3 mediumPer = Perpendicular(temp);
        mediumPer *= distance / 2f;
        Vector3 per1 = mediumPer + middle;
        Vector3 per2 = per1 + (temp * (distance * 0.8f));
        
        Vector3[] means = new Vector3[3];
        means[0] = per1;
        means[1] = per2;
        means[2] = EndPos;
        iTween.MoveTo(gameObject, iTween.Hash("path", means, "time", PlayTime, "ignoretimescale", true, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "Finish"));
      
        iTween.ScaleTo(gameObject, iTween.Hash(
            "x", Scale * FinalScaleRate, 
            "y", Scale * FinalScaleRate, 
            "z", Scale * FinalScaleRate, 
            "time", PlayTime,
            "ignoretimescale", true,
            "easetype", iTween.EaseType.linear
            ));

        // The fade ends 0.2 s before the move; a PlayTime below 0.2 s, such as 0.15, uses 0.1 s
        // instead.
        float time = PlayTime - 0.2f;
        if(0 > time)
        {
            time = 0.1f;
        }
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", 1f, 
            "to", EndAlpha, 
            "time", time,
            "ignoretimescale", true,
            "onupdatetarget", gameObject,
            "easetype", iTween.EaseType.linear,
            "onupdate", "UpdateAlpha"));
    }

    /// <summary>
    /// Rotates the vector 90 degrees in the XY plane: (x, y) becomes (-y, x), and z is kept.
    /// </summary>
    private Vector3 Perpendicular(Vector3 original)
    {
        Vector3 perpendicular = original;
        float x = original.x;
        float y = original.y;
        y = -y;
        perpendicular.x = y;
        perpendicular.y = x;
        return perpendicular;
    }

    private void Update()
    {
        // A Delay that starts at 0 or below never triggers Play.
        if(Delay > 0)
        {
            Delay -= Time.unscaledDeltaTime;

            if(0 >= Delay)
            {
                Play();
            }
        }
    }

    private void UpdateAlpha(float value)
    {
        _color.a = value;
        _spriteRenderer.color = _color;
    }

    private void Finish()
    {
        // Despawned after 0.1 s; the replacement is created immediately.
        PoolManager.Pools[SkillEffect.PoolName.SkillEffect.ToString()].Despawn(transform, 0.1f);
        if(!Remove)
        {
            SkillEffect.Create();
        }
    }
}
