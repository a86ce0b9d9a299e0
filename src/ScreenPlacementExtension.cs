using UnityEngine;
using System;
/// <summary>
/// Extension methods that move an object to one of nine screen anchors, optionally offset in pixels
/// from that anchor.
/// </summary>
public static class ScreenPlacementExtension
{
    /// <summary>
    /// Change Position to place it in an exact screen position
    /// </summary>
    /// <param name="target">Target Object</param>
    /// <param name="position">Given Position on Screen</param>
	public static void ScreenPlacement( this GameObject target , 
		ScreenPosition position )
	{
		// These overloads use Camera.main, so a camera tagged MainCamera must exist; otherwise
		// renderingCamera is null when placing.
		DoScreenPlacement( target.transform , 
			position , 
			Vector2.zero , 
			Camera.main );
	}
	
    /// <summary>
    /// Change Position to place it in an exact screen position
    /// </summary>
    /// <param name="target">Target Object</param>
    /// <param name="position">Given Position on Screen</param>
	/// <param name="renderingCamera">(Orthogonal Camera are recommended)</param>
	public static void ScreenPlacement( this GameObject target , 
		ScreenPosition position ,
		Camera renderingCamera )
	{
		DoScreenPlacement( target.transform , 
			position , 
			Vector2.zero , 
			renderingCamera );
	}
	
    /// <summary>
    /// Change Position to place it in an exact screen position
    /// </summary>
    /// <param name="target">Target Object</param>
	/// <param name="position">Given Position on Screen</param>
	/// <param name="pixelsFromEdge">The offset from edge</param>
	public static void ScreenPlacement( this GameObject target , 
		ScreenPosition position ,
		Vector2 pixelsFromEdge )
	{
		DoScreenPlacement( target.transform , 
			position , 
			pixelsFromEdge , 
			Camera.main );
	}

    /// <summary>
    /// Change Position to place it in an exact screen position
    /// </summary>
    /// <param name="target">Target Object</param>
	/// <param name="position">Given Position on Screen</param>
	/// <param name="pixelsFromEdge">The offset from edge</param>
	/// <param name="renderingCamera">(Orthogonal Camera are recommended)</param>
	public static void ScreenPlacement( this GameObject target , 
		ScreenPosition position ,
		Vector2 pixelsFromEdge ,
		Camera renderingCamera )
	{
		DoScreenPlacement( target.transform , 
			position , 
			pixelsFromEdge , 
			renderingCamera );
	}

    /// <summary>
    /// The Transform overloads mirror the GameObject ones.
    /// </summary>
    public static void ScreenPlacement( this Transform target , 
		ScreenPosition position )
	{
		DoScreenPlacement( target.transform , 
			position , 
			Vector2.zero , 
			Camera.main );
	}
	
    public static void ScreenPlacement( this Transform target , 
		ScreenPosition position ,
		Camera renderingCamera )
	{
		DoScreenPlacement( target.transform , 
			position , 
			Vector2.zero , 
			renderingCamera );
	}
	
	public static void ScreenPlacement( this Transform target , 
		ScreenPosition position ,
		Vector2 pixelsFromEdge )
	{
		DoScreenPlacement( target.transform , 
			position , 
			pixelsFromEdge , 
			Camera.main );
	}

	public static void ScreenPlacement( this Transform target , 
		ScreenPosition position ,
		Vector2 pixelsFromEdge ,
		Camera renderingCamera )
	{
		DoScreenPlacement( target.transform , 
			position , 
			pixelsFromEdge , 
			renderingCamera );
	}

    /// <summary>
    /// On the left and right columns x is measured inward from the edge; on the middle column it
    /// moves right. On the upper row y is measured downward from the top, on the lower row upward
    /// from the bottom, and on the middle row a positive y moves down.
    /// </summary>
    private static void DoScreenPlacement( this Transform target , 
		ScreenPosition position ,
		Vector2 pixelsFromEdge ,
		Camera renderingCamera )
	{
		// The z passed below is the target's distance in front of the camera, so the result keeps
		// the target's world z; for example, a camera at z -10 and a target at 0 give 10.
		Vector3 placementPosition = Vector3.zero;
		// Use Screen.Height - as Y axis is first top to bottom in
		// UGUI on Screen Space Overlay Canvas
		// But upside - down on Local Scope
		float z = -renderingCamera.transform.position.z + target.position.z;
        // A value not handled below leaves placementPosition at zero, which moves the target to
        // the world origin.
        switch ( position )
        {
            case ScreenPosition.UpperLeft:
				placementPosition = renderingCamera.ScreenToWorldPoint( 
					new Vector3(
						pixelsFromEdge.x , 
						Screen.height - pixelsFromEdge.y , 
						z ) );
            break;
            case ScreenPosition.UpperMiddle:
				// Screen.width / 2 is integer division, so an odd width rounds down; 1081 gives
				// 540.
				placementPosition = renderingCamera.ScreenToWorldPoint( 
					new Vector3(
						Screen.width / 2 + pixelsFromEdge.x , 
						Screen.height - pixelsFromEdge.y , 
						z ) );
            break;
            case ScreenPosition.UpperRight:
				placementPosition = renderingCamera.ScreenToWorldPoint( 
					new Vector3(
						Screen.width - pixelsFromEdge.x , 
						Screen.height - pixelsFromEdge.y , 
						z ) );
            break;

            case ScreenPosition.Left:
	            placementPosition = renderingCamera.ScreenToWorldPoint( 
					new Vector3(
						pixelsFromEdge.x , 
						Screen.height /2 - pixelsFromEdge.y , 
						z ) );
            break;
            case ScreenPosition.Middle:
	            placementPosition = renderingCamera.ScreenToWorldPoint( 
					new Vector3(
						Screen.width / 2 + pixelsFromEdge.x , 
						Screen.height / 2 - pixelsFromEdge.y , 
						z ) );
            break;
            case ScreenPosition.Right:
				placementPosition = renderingCamera.ScreenToWorldPoint( 
					new Vector3(
						Screen.width - pixelsFromEdge.x , 
						Screen.height / 2 - pixelsFromEdge.y, 
						z ) );
            break;

            // Screen y 0 is the bottom edge, so the lower row adds the offset instead of
            // subtracting it.
            case ScreenPosition.LowerLeft:
				placementPosition = renderingCamera.ScreenToWorldPoint( 
					new Vector3(
						pixelsFromEdge.x , 
						pixelsFromEdge.y , 
						z ) );
            break;
            case ScreenPosition.LowerMiddle:
				placementPosition = renderingCamera.ScreenToWorldPoint( 
					new Vector3(
						Screen.width / 2 + pixelsFromEdge.x , 
						pixelsFromEdge.y , 
						z ) );
            break;
            case ScreenPosition.LowerRight:
				placementPosition = renderingCamera.ScreenToWorldPoint( 
					new Vector3(
						Screen.width - pixelsFromEdge.x , 
						pixelsFromEdge.y , 
						z ) );
            break;

        }
		target.transform.position = placementPosition;
	}
}
