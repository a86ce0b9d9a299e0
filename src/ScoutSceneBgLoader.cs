/*
 * Sets this object's UITexture to the "grade3" UI image from ResourceManager when it starts.
 */
using UnityEngine;

public class ScoutSceneBgLoader : MonoBehaviour
{
    public ScoutSceneBgLoader() {}

    private void
    Start()
    {
        GetComponent<UITexture>().mainTexture = Singleton<ResourceManager>.Instance.GetTexture(ResourceType.Texture.UI_Image, "grade3");
    }
}
