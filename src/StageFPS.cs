/*
 * Shows the average frame rate on the attached UILabel, refreshed every half second.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class StageFPS : MonoBehaviour
{
    private UILabel _label;

    private float _updateInterval = 0.5f;
    private float _accum = 0;
    private float _frames = 0;
    private float _timeleft;
   
    void Start()
    {
        _label = GetComponent<UILabel>(); 
        _timeleft = _updateInterval;
    }
   
    // Update is called once per frame
    void Update()
    {        
        _timeleft -= Time.deltaTime;
        // Each frame adds timeScale divided by deltaTime. Averaged over the frames in the window,
        // this gives 60.00 for frames of 1/60 s at timeScale 1, and 0.00 while timeScale is 0.
        _accum += Time.timeScale / Time.deltaTime;
        ++_frames;
        if (_timeleft <= 0.0) 
        {            
            _label.text = "" + (_accum / _frames).ToString("f2");
            _timeleft = _updateInterval;
            _accum = 0f;
            _frames = 0;
        }
    }
}
