/*
 * Three texture wrap modes, with MirroredRepeat first so it is the default value.
 */
namespace Spine {
	public enum TextureWrap {
		MirroredRepeat,
		ClampToEdge,
		Repeat
	}
}
