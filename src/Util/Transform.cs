/*
 * Sets a layer on a Transform's GameObject and then, depth first, on every descendant, the root
 * included.
 */
using UnityEngine;

namespace Util
{
    /// <summary>
    /// 트랜스폼 유틸
    /// </summary>
    public class TransformUtil
    {
        /// <summary>
        /// layer설정
        /// </summary>
        public static void ChangeLayer(UnityEngine.Transform node, int layer)
        {            
            node.gameObject.layer = layer;
            for (int i = 0; i < node.childCount; ++i)
            {
                TransformUtil.ChangeLayer(node.GetChild(i), layer);
            }
        }
    }
}
