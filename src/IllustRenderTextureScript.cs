/*
 * Lazily creates one 1280x720 render texture with a 16-bit depth buffer and sets it as the given
 * camera's target. Later calls return the same texture without binding it to another camera.
 */
using UnityEngine;

public class IllustRenderTextureScript : MonoBehaviour
{
	public RenderTexture TargetRenderTexture
	{
		get;
		set;
	}
	
	public RenderTexture CreateRenderTexture(Camera attachCamera)
	{
		if (null == TargetRenderTexture)
		{
			TargetRenderTexture = new RenderTexture(1280, 720, 16);
			TargetRenderTexture.name = "IllustrationTex";
			attachCamera.targetTexture = TargetRenderTexture;
		}

		return TargetRenderTexture;
	}

}
