/*
 * An axis-move obstacle that adds nothing to the shared base.
 */
using UnityEngine;

namespace EvdeRia
{
    public class ObstacleYMove : ObstacleAxisMove
    {
    }
}
