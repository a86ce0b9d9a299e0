/*
 * Points a given RenderQueueModifier at this object's TargetWidget.
 */
using UnityEngine;

public class RenderQueueModifierTargetChanger : MonoBehaviour 
{
	public UIWidget TargetWidget;

	public void SetTargetWidget(RenderQueueModifier modifierComponent)
	{
		modifierComponent.Target = TargetWidget;
	}
}
