/*
 * Recursively sets the layer of every descendant of a GameObject.
 */
using UnityEngine;

namespace UI_Util
{
    public class TransformModifier
    {
        public TransformModifier() { }

        public void ChangeLayer(GameObject obj, int layer)
        {
            // Unlike TransformUtil.ChangeLayer, this leaves obj's own layer unchanged. A null
            // object, a negative layer or no children makes the call a no-op.
            if (obj != null && layer > -1 && obj.transform.childCount > 0)
            {
                for (int i = 0; i < obj.transform.childCount; i++)
                {
                    obj.transform.GetChild(i).gameObject.layer = layer;
                    if (obj.transform.GetChild(i).childCount > 0)
                    {
                        this.ChangeLayer(obj.transform.GetChild(i).gameObject, layer);
                    }
                }
            }
        }
    }
}
