/*
 * Names four Spine attachment kinds: region, bounding box, mesh and skinned mesh.
 */
namespace Spine {
	public enum AttachmentType {
		region, boundingbox, mesh, skinnedmesh
	}
}
