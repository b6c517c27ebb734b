// Stand-in for RayFire.RFShard (RayFire plug-in): plain data of one mesh piece. tris holds the game's RFTriangle list (src/RayFire), typed IList here because this assembly cannot name the game's type.
using System.Collections;
using UnityEngine;

namespace RayFire
{
    public class RFShard
    {
        public Transform tm;
        public IList tris;
    }
}
