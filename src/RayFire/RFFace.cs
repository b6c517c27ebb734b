using System.Collections.Generic;
using UnityEngine;

namespace RayFire
{
    /// <summary>
    /// A flat region of a mesh: neighbouring triangles whose normals match the first one, with
    /// summed area and averaged centre.
    /// </summary>
    [System.Serializable]
    public class RFFace
    {
        public int               id;    // triangle id
        public float             area;  // face area
        public Vector3           pos;   // face pivot
        public Vector3           normal; // direction
        public List <int>        tris;  // array of triangles in face   

        // Constructor
        public RFFace (int Id, float Area, Vector3 Normal)
        {
            id            = Id;
            area          = Area;
            normal        = Normal;
            tris          = new List <int>(); 
        }

        /// <summary>
        /// Groups Triangles into faces by a breadth-first walk over neibs. Triangles[neibID] needs
        /// each triangle's id to equal its index in the list, as SetTriangles assigns with i / 3.
        /// Unity's Vector3 == allows a tiny tolerance.
        /// </summary>
        List <RFFace> GetFaces (List <RFTriangle> Triangles)
        {
            // Contains is a linear search, so grouping n triangles can take on the order of n
            // squared checks.
            List <int>    skipTris = new List <int>     ();  // triangles already in face
            List <RFFace> faces    = new List <RFFace>  ();

            int faceID = 0;
            foreach (RFTriangle tri in Triangles)
            {
                if (skipTris.Contains(tri.id) == false)                 // not face
                {
                    skipTris.Add (tri.id);                              // make it face already
                    RFFace face = new RFFace (faceID, tri.area, tri.normal);   // Create face
                    face.pos = tri.pos;                                 // Direction as center
                    faceID++;
                    face.tris.Add(tri.id);                              // make triangle member of face

                    // Create iteration start array and add first triangle
                    List <RFTriangle> itTriangles = new List <RFTriangle>();
                    itTriangles.Add (tri);

                    while (itTriangles.Count > 0)                             // iterate throughout
                    {
                        foreach (int neibID in itTriangles[0].neibs)    // shared triangle ID
                        {
                            if (skipTris.Contains(neibID) == false)    // not face yet
                            {
                                RFTriangle neibTri = Triangles[neibID];     // Shared triangle
                                // Compared with the seed tri's normal, not the neighbour's, so a
                                // face cannot spread across a gradual curve.
                                if (tri.normal == neibTri.normal)           // is same face
                                {
                                    face.area +=  neibTri.area;             // add area
                                    face.pos  +=  neibTri.pos;              // add position
                                    face.tris.Add(neibID);                  // add triangle to face itself
                                    skipTris.Add(neibID);                   // exclude it from future cycles
                                    itTriangles.Add(neibTri);               // add triangle to iterator
                                }
                            }
                        }
                        // Dropping the front entry after its neighbours are queued ends the loop
                        // once no unvisited matching neighbour remains.
                        itTriangles.RemoveAt(0);
                    }
                    
                    // tris always holds at least the seed, so this never divides by 0. For
                    // example, centres at x = 0, 1 and 2 give x = 1.
                    face.pos /= face.tris.Count;
                    faces.Add(face);
                }
            }
            return faces;
        }
    }
}
