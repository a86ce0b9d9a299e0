/*
 * Two handler delegates: one receives a CEvent, and one takes no arguments.
 */
using System.Xml.Serialization;

using UnityEngine;
using UnionAssets.FLE;

namespace UnionAssets.FLE
{
	public delegate void DataEventHandlerFunction(CEvent e);
	public delegate void EventHandlerFunction();
}
