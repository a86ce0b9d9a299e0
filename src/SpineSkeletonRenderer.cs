/*
 * Delegate type for callbacks that take a SkeletonRenderer and return nothing.
 */
using UnityEngine;
using Spine;

public delegate void UpdateBonesDelegate (SkeletonRenderer skeletonRenderer);
