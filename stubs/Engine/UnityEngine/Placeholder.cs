// Stand-in for UnityEngine (the Unity 4.6 engine): the members the game calls.
namespace UnityEngine
{
}
