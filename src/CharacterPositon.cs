/*
 * Keeps this object's x a fixed offset (XMargin) from Target's x and corrects for screens whose
 * width differs from a 1280x720 layout at the same height. Start computes the correction once and
 * resets the position to it. Update then follows the target each frame.
 */
using UnityEngine;

public class CharacterPositon : MonoBehaviour
{
    public float _baseX;
    private Vector3 _position;
    public Transform Target { get; set; }
    public float XMargin { get; set; }

    private readonly float BaseScreenWidth  = 1280f;
    private readonly float BaseScreenHeight = 720f;

    private void
    Start()
    {
        float baseHalfWidth   = BaseScreenWidth  / 100f / 2f;
        var   currentWidth    = Camera.main.camera.pixelWidth * BaseScreenHeight / Camera.main.camera.pixelHeight;
        float cuttentHalfWidth= currentWidth / 100f / 2f;

        // For a 1024x768 screen, currentWidth is 1024*720/768 = 960, so _baseX = 6.4 - 4.8 = 1.6.
        // A 16:9 screen gives 0.
        _baseX = baseHalfWidth - cuttentHalfWidth;

        ResetPosition();
    }

    private void
    Update()
    {
        if(null != Target)
        {                       
            _position = transform.position; 
            _position.x = Target.transform.position.x + XMargin + _baseX;
            transform.position = _position;
        }
    }

    private void
    ResetStagePosition()
    {
        ResetPosition();
    }

    private void
    ResetPosition()
    {
        transform.position = new Vector3(_baseX, 0f, 0f);
    }
}
