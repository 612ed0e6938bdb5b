// Stand-in for the Unity engine (the built-in primitive meshes behind GameObject.CreatePrimitive): the engine can't be had here; plain low-detail meshes with Unity's sizes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Primitives
    {
        // Gives go the mesh, renderer and collider of the primitive; called by GameObject.CreatePrimitive.
        internal static void Build(GameObject go, PrimitiveType type)
        {
            Mesh mesh = MakeMesh(type);
            go.AddComponent<MeshFilter>().sharedMesh = mesh;
            go.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard")) { name = "Default-Material" };
            switch (type)
            {
                case PrimitiveType.Sphere: go.AddComponent<SphereCollider>(); break;
                case PrimitiveType.Capsule: go.AddComponent<CapsuleCollider>(); break;
                case PrimitiveType.Cylinder: go.AddComponent<CapsuleCollider>(); break;
                case PrimitiveType.Cube: go.AddComponent<BoxCollider>(); break;
                default: go.AddComponent<MeshCollider>().sharedMesh = mesh; break;
            }
        }

        /// <summary>
        /// Unlike Unity's built-in meshes, these have no UVs. The cube's 8 shared corners also get
        /// smoothed normals from RecalculateNormals instead of flat faces.
        /// </summary>
        static Mesh MakeMesh(PrimitiveType type)
        {
            var v = new List<Vector3>();
            var t = new List<int>();
            switch (type)
            {
                case PrimitiveType.Quad:
                    v.AddRange(new[] { new Vector3(-0.5f, -0.5f, 0f), new Vector3(0.5f, -0.5f, 0f), new Vector3(-0.5f, 0.5f, 0f), new Vector3(0.5f, 0.5f, 0f) });
                    t.AddRange(new[] { 0, 3, 1, 3, 0, 2 });
                    break;
                case PrimitiveType.Plane:
                    v.AddRange(new[] { new Vector3(-5f, 0f, -5f), new Vector3(5f, 0f, -5f), new Vector3(-5f, 0f, 5f), new Vector3(5f, 0f, 5f) });
                    t.AddRange(new[] { 0, 2, 3, 0, 3, 1 });
                    break;
                case PrimitiveType.Cube:
                    for (int i = 0; i < 8; i++) v.Add(new Vector3((i & 1) != 0 ? 0.5f : -0.5f, (i & 2) != 0 ? 0.5f : -0.5f, (i & 4) != 0 ? 0.5f : -0.5f));
                    t.AddRange(new[] { 0, 2, 3, 0, 3, 1, 4, 5, 7, 4, 7, 6, 0, 4, 6, 0, 6, 2, 1, 3, 7, 1, 7, 5, 2, 6, 7, 2, 7, 3, 0, 1, 5, 0, 5, 4 });
                    break;
                case PrimitiveType.Cylinder:
                    // An open tube with no end caps, unlike Unity's capped cylinder of the same
                    // size.
                    Ring(v, t, 16, 0.5f, -1f, 1f);
                    break;
                default:
                    // The capsule is this sphere stretched to height 2, which makes an ellipsoid,
                    // not Unity's cylinder with rounded ends.
                    Sphere(v, t, 16, 8, 0.5f, type == PrimitiveType.Capsule ? 2f : 1f);
                    break;
            }
            var m = new Mesh { name = type.ToString() };
            m.vertices = v.ToArray();
            m.triangles = t.ToArray();
            m.RecalculateNormals();
            m.RecalculateBounds();
            return m;
        }

        static void Ring(List<Vector3> v, List<int> t, int seg, float r, float y0, float y1)
        {
            for (int i = 0; i < seg; i++)
            {
                double a = i * Math.PI * 2 / seg;
                float x = (float)Math.Cos(a) * r, z = (float)Math.Sin(a) * r;
                v.Add(new Vector3(x, y0, z));
                v.Add(new Vector3(x, y1, z));
            }
            for (int i = 0; i < seg; i++)
            {
                int a = i * 2, b = ((i + 1) % seg) * 2;
                t.AddRange(new[] { a, a + 1, b + 1, a, b + 1, b });
            }
        }

        static void Sphere(List<Vector3> v, List<int> t, int seg, int rings, float r, float yScale)
        {
            for (int j = 0; j <= rings; j++)
            {
                double phi = Math.PI * j / rings;
                for (int i = 0; i <= seg; i++)
                {
                    double th = Math.PI * 2 * i / seg;
                    v.Add(new Vector3((float)(Math.Sin(phi) * Math.Cos(th)) * r, (float)Math.Cos(phi) * r * yScale, (float)(Math.Sin(phi) * Math.Sin(th)) * r));
                }
            }
            for (int j = 0; j < rings; j++)
                for (int i = 0; i < seg; i++)
                {
                    int a = j * (seg + 1) + i, b = a + seg + 1;
                    t.AddRange(new[] { a, b, a + 1, a + 1, b, b + 1 });
                }
        }
    }
}
