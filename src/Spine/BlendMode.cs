/*
 * Four blend modes, with normal first so it is the default value.
 */
namespace Spine {
	public enum BlendMode {
		normal, additive, multiply, screen
	}
}
