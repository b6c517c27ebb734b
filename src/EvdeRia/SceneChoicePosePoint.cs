/*
 * A marker type with no members that tags a pose point through IChoicePose.
 */
using UnityEngine;

namespace EvdeRia
{
    public class SceneChoicePosePoint : MonoBehaviour, IChoicePose
    { }
}
