/*
 * Renders card illustration prefabs into textures, each through its own orthographic camera
 * object, and keeps at most five of those objects alive. GetIllustTexture evicts the oldest object
 * when the limit is reached, builds a camera with a transparent background, places the new rig
 * 1000 units further along x than the previous one, and returns its render texture. Remove and
 * RemoveAll destroy rigs and drop them from the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class IllustRenderTextureManager
{
	public static readonly IllustRenderTextureManager Instance = new IllustRenderTextureManager();
    private const int _limitCount = 5;
    public static int _number = 0;
    public static int _checkPosNumber = 1;

	private List<IllustRenderTextureScript> IllustStack = new List<IllustRenderTextureScript>();

	public Texture GetIllustTexture(string id)
	{
        // First in, first out: at the limit, the oldest rig is destroyed before the new one is
        // built.
        if (_limitCount <= IllustStack.Count)
        {
            IllustRenderTextureScript tempIllustRenderTextureScript = IllustStack[0];
            if (null != tempIllustRenderTextureScript)
            {
                GameObject.Destroy(tempIllustRenderTextureScript.gameObject);
            }
            IllustStack.RemoveAt(0);
        }

		GameObject prefab = Singleton<ResourceManager>.Instance.GetGameObject(ResourceType.GameObject.CardIllustration_Animation, id);
		
		GameObject go = new GameObject();
        go.name = "IllustRenderTexture" + (_number++);
        Camera camera = go.AddComponent<Camera>();
		camera.orthographic = true;
		camera.clearFlags= CameraClearFlags.SolidColor;
		
        camera.backgroundColor = new Color(0, 0, 0, 0);
        camera.nearClipPlane = -1000f;
        camera.farClipPlane = 1000f;
		camera.orthographicSize = 3.6f;
		
        IllustRenderTextureScript illustRenderTextureScript = go.AddComponent<IllustRenderTextureScript>();
		// 入れ子構造にして、ロードのリソースを削除できるように調整
		prefab.transform.parent = illustRenderTextureScript.transform;
        // _checkPosNumber only grows and is never reset, so the rigs stay 1000 units apart along
        // x.
        go.transform.position = new Vector3((float)(_checkPosNumber * 1000), 0, 0);
        ++_checkPosNumber;
        IllustStack.Add(illustRenderTextureScript);
		return illustRenderTextureScript.CreateRenderTexture(camera);
	}

	public void Remove(Texture texture)
	{
		foreach (IllustRenderTextureScript illustScript in IllustStack)
		{
			if (illustScript.TargetRenderTexture == texture)
			{
				IllustStack.Remove(illustScript);
				GameObject.Destroy(illustScript.gameObject);
				// Stopping after the first match is required because the list was changed inside
				// the foreach.
				break;
			}
		}
	}

	public void RemoveAll()
	{
		foreach (IllustRenderTextureScript illustScript in IllustStack)
		{
			if (null != illustScript)
			{
				GameObject.Destroy(illustScript.gameObject);
			}
		}

		IllustStack.Clear();
	}
}
