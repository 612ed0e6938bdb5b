/*
 * Scene-object helpers. They create a tinted cone from Resources and a flat skinned plane whose
 * two halves follow two bones. They also delete all children, summarize a transform as text, and
 * add a child with an identity local transform.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public static class GameObjectUtil
{	
	public static GameObject CreateCone(float Scale = 1.0f, Color? col = null)
	{
		// Loads the cone prefab and the shader from Resources paths. The color defaults to white
		// and the scale is uniform.
		GameObject ConeMesh = (GameObject)GameObject.Instantiate(Resources.Load("Data/Mesh/Cone", typeof(GameObject)));
		ConeMesh.renderer.material.shader = (Shader)Resources.Load("Shaders/MLSimpleColor", typeof(Shader));
		ConeMesh.renderer.material.SetColor("_Color", (col.HasValue?col.Value:Color.white));
		ConeMesh.transform.localScale = Vector3.one * Scale;
		return ConeMesh;
	}
	
	
	public static GameObject CreateSkinnedMeshShadow(float x_width, float z_width)
	{
		var gblur_shadow = new GameObject("Skinned Mesh Shadow");
		var sm_renderer = gblur_shadow.AddComponent<SkinnedMeshRenderer>();
		gblur_shadow.transform.position = gblur_shadow.transform.position.Set_Y(0.5f);
		
		var plane = MeshUtility.CreateRectangle(x_width, z_width, false);
		// The weight and bone setup below assumes exactly the four corners of one quad, so any
		// other vertex count throws.
		if(plane.vertexCount != 4) throw new Exception();

		var plane_weights = new BoneWeight[4]; // boneは全頂点の半分の数必要らしい
		plane_weights[0].boneIndex0 = 0; plane_weights[0].weight0 = 1; // boneは1つでいい
		plane_weights[2].boneIndex0 = 0; plane_weights[2].weight0 = 1;
		plane_weights[1].boneIndex0 = 1; plane_weights[1].weight0 = 1;
		plane_weights[3].boneIndex0 = 1; plane_weights[3].weight0 = 1;
		// Vertices 0 and 2 follow bone 0 and vertices 1 and 3 follow bone 1, each with full
		// weight. Moving a bone therefore drags one pair of vertices.
		plane.boneWeights = plane_weights;

		Transform[] bones = new Transform[2];
		var bindposes = new Matrix4x4[2];
		for(int i=0; i < 2; i++) {
			bones[i] = new GameObject("bone" + i).transform;
			bones[i].parent = gblur_shadow.transform;
			bones[i].localRotation = Quaternion.identity;
			// Bone 0 sits at -x_width/2 and bone 1 at +x_width/2 on X, with y and z set to 0 in
			// world space.
			var bp = (i==0) ? Vector3.left : Vector3.right;
			bp = bp * (x_width / 2.0f);
			bp = new Vector3(bp.x, 0, bp.z);
			bones[i].position = bp;
			// Each bindpose is taken from the current placement, so in this pose the skinned mesh
			// draws undeformed. It has to be computed after the bone's parent and position are
			// set.
			bindposes[i] = bones[i].worldToLocalMatrix * gblur_shadow.transform.localToWorldMatrix;
		}
		plane.bindposes = bindposes;
		sm_renderer.bones = bones;
		sm_renderer.sharedMesh = plane;


		return gblur_shadow;
	}

	public static void DeleteAllChirdren(GameObject go) {
		var list = new List<Transform>();
		// Children are gathered first because destroying them while indexing would change
		// childCount and shift the indices mid-loop. DestroyImmediate removes them at once rather
		// than at frame end.
		for (var i = 0; i < go.transform.childCount; i++)
		{
			list.Add(go.transform.GetChild(i));
		}
		
		list.ForEach(i => UnityEngine.Object.DestroyImmediate(i.gameObject));
	}

	public static string GetInfo(this GameObject o) {
		var path = HierarchyUtility.GetAbsoluteNodePath(o);
		// The output gives world position, local rotation, local scale, layer and the hierarchy
		// path, each after a short label.
		return "ap:" + o.transform.position + ",lr:" + o.transform.localRotation + ",ls:" + o.transform.localScale + ",L:" + o.layer + "," + path;
	}
    
    public static GameObject CreateChild(GameObject gameObject, string p) {
        var res = new GameObject(p);
        // Local values are set after parenting, so the child sits exactly on its parent's origin
        // with no extra rotation or scale.
        res.transform.parent = gameObject.transform;
        res.transform.localPosition = Vector3.zero;
        res.transform.localRotation = Quaternion.identity;
        res.transform.localScale = Vector3.one;
        
        return res;
	}
}
