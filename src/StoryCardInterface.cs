/*
 * Contract for objects that can replay a story scene when given an untyped argument.
 */
using UnityEngine;

public interface StoryCardInterface
{
	void ReplayStoryScene(object obj);
}
