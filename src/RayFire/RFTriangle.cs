using System.Collections.Generic;
using UnityEngine;

namespace RayFire
{
    /// <summary>
    /// One mesh triangle with its area, centre, a normal and the ids of neighbouring triangles,
    /// which RFFace walks.
    /// </summary>
    [System.Serializable]
    public class RFTriangle
    {
        public int          id;     // Triangle ID
        public float        area;   // Triangle Area
        public Vector3      normal; // direction
        public Vector3      pos;    // triangle center
        public List <int>   neibs;  // array of neibs

        // Constructor
        public RFTriangle (int Id, float Area, Vector3 Normal, Vector3 Pos)
        {
            id            = Id;
            area          = Area;
            normal        = Normal;
            pos           = Pos;
            neibs         = new List <int>();
        }

        /// <summary>
        /// Creates triangles out of shared index array
        /// </summary>
        /// <param name="shard"></param>
        /// <param name="mf"></param>
        public static void SetTriangles (RFShard shard, MeshFilter mf)
        {
            // Already has
            if (shard.tris != null)
                return;
            
            // Only for mesh
            int[]      triangles = mf.sharedMesh.triangles;
            // sharedMesh is read rather than mesh, so Unity makes no per-object copy of the mesh.
            Vector3[]  vertices  = mf.sharedMesh.vertices;
            
            // Create lists
            shard.tris = new List <RFTriangle>();
            // Reads indices three at a time, and i / 3 becomes the id. For example, indices 6 to 8
            // give id 2.
            for (int i = 0; i < triangles.Length; i += 3)       // every 3 ids for triangle
            {
                // Get verts
                int a = triangles[i];
                int b = triangles[i + 1];
                int c = triangles[i + 2];

                // Positions of vertices
                Vector3 p0 = shard.tm.TransformPoint(vertices[a]);
                Vector3 p1 = shard.tm.TransformPoint(vertices[b]);
                Vector3 p2 = shard.tm.TransformPoint(vertices[c]);

                // Get angle depending on world and local space
                Vector3 side1 = p0 - p1;
                Vector3 side2 = p0 - p2;
                // This cross product's length is twice the triangle's area, hence the 0.5 below.
                // Legs of 2 and 3 at a right angle give 6, so the area is 3. The stored normal is
                // vertex a's mesh normal, not this vector.
                Vector3 normal = Vector3.Cross(side1, side2);

                // To center point
                Vector3 pos = (p0 + p1 + p2) / 3f;

                // Add triangle info
                shard.tris.Add (new RFTriangle(i / 3, normal.magnitude * 0.5f, mf.sharedMesh.normals [a], pos));
            }
        }

        // Clear 
        public static void Clear (RFShard shard)
        {
            // The list is emptied before being dropped, so any other holder of the same list also
            // sees it empty. SetTriangles rebuilds only once tris is null.
            if (shard.tris != null)
                shard.tris.Clear();
            shard.tris = null;
        }
    }
}
