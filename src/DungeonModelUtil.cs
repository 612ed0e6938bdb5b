/*
 * Builds a flat shadow mesh from a model's lowest geometry and places smoke anchor points on the
 * model. The ground footprint is found, split into boxes on the XZ plane, enlarged, and merged;
 * the merged boxes drive both the shadow mesh and CreateSmoke.
 */
using UnityEngine;
using System.Collections.Generic;

public static  class DungeonModelUtil {
  public static GameObject CreateShadowAndSmoke(GameObject obj)
  {
    GameObject shdw = new GameObject();
    shdw.transform.position = obj.transform.position;

    // The true argument includes inactive children; only the first renderer found is examined.
    Renderer[] renderers = obj.GetComponentsInChildren<Renderer>(true);
    if(renderers != null && renderers.Length > 0)
    {
      GameObject go = renderers[0].gameObject;

      List<Mesh> lm = null;
      // Tries levels 1 through 9 and keeps the first one that yields any ground meshes.
      for(int i = 1 ; i < 10 ; i ++)
      {
        lm = ModelUtility.GetGroundMeshes(go, shdw.transform, i );
        if(lm != null && lm.Count > 0)  break;
      }
      if(lm != null && lm.Count > 0)
      {
        Mesh mesh = MeshUtility.CombineMeshes(lm.ToArray());

        Bounds[] bolist = ModelUtility.ListUpBounds(mesh);

        foreach(Bounds bo in bolist)
        {
        }

        Bounds[] sortlist = BoundsUtil.GroupBounds_ignoreY(bolist);
        List<Bounds> sortlist2 = new List<Bounds>();

        foreach(Bounds bo in sortlist)
        {
          // Each footprint is widened and flattened to height 1. For example, a size of (1, y, 2)
          // becomes (2.4, 1, 2.8).
          Bounds bo2 = new Bounds(bo.center, new Vector3(bo.size.x * 2.4f, 1.0f, bo.size.z * 1.4f));
          sortlist2.Add(bo2);
        }

        Bounds[] sortlist3 = BoundsUtil.MergeIfIntersect(sortlist2.ToArray());

        Mesh mesh2 = MeshUtility.CreateMeshFromBounds_ignoreY( sortlist3 );

        CreateSmoke(obj, sortlist3);

        shdw.AddComponent<MeshFilter>().mesh        = mesh2;
        shdw.AddComponent<MeshRenderer>();

        // The position is set again after the components are added, so the shadow sits at the
        // model's position.
        shdw.transform.position = obj.transform.position;

        return shdw;
      }
    }
    // This null is returned when no renderer is found or when no level produced ground meshes.
    return null;
  }

  /// <summary>
  /// Chooses the anchor layout from the number of merged boxes: 1 or 3 boxes, 2 boxes, or 4 boxes.
  /// Any other count adds no points.
  /// </summary>
  static void CreateSmoke(GameObject obj, Bounds[] bolist)
  {
    if(bolist.Length == 1 || bolist.Length == 3)
    {
      Bounds bounds = bolist[0];

      if(bolist.Length == 3)
      {
        bounds.Encapsulate(bolist[1]);
        bounds.Encapsulate(bolist[2]);
      }

      // The half-width is the smaller of the merged box and the model's renderer. For example,
      // extents of 1.5 and 1.2 put the points 1.2 to either side of the center.
      float w = Mathf.Min(bounds.extents.x , obj.GetComponentInChildren<Renderer>().bounds.extents.x);

      for(int i = 0 ; i < 2 ; i ++)
      {
        // x is used below as an offset added to the center.
        float x = w * (i != 0 ? -1 : 1);

        GameObject goF = new GameObject("SmokePointFront");
        // Positions use the world forward and right axes and are set before parenting, so each
        // point keeps this world position under obj.
        goF.transform.position = bounds.center + Vector3.forward * bounds.extents.z + Vector3.right * x ;
        goF.transform.parent  = obj.transform;
        goF.transform.rotation  = obj.transform.rotation;

        GameObject goB = new GameObject("SmokePointBack");
        goB.transform.position = bounds.center + Vector3.back * bounds.extents.z + Vector3.right * x ;
        goB.transform.parent  = obj.transform;
        goB.transform.rotation  = obj.transform.rotation;
      }
    }
    else if(bolist.Length == 2)
    {
      foreach( Bounds bounds in bolist )
      {
        GameObject goF = new GameObject("SmokePointFront");
        goF.transform.position = bounds.center + Vector3.forward * bounds.extents.z;
        goF.transform.parent  = obj.transform;
        goF.transform.rotation  = obj.transform.rotation;

        GameObject goB = new GameObject("SmokePointBack");
        goB.transform.position = bounds.center + Vector3.back * bounds.extents.z;
        goB.transform.parent  = obj.transform;
        goB.transform.rotation  = obj.transform.rotation;
      }
    }
    else if(bolist.Length == 4)
    {
      // Four boxes get one point at each box center, named SmokePoint_0 through SmokePoint_3.
      for(int i = 0 ; i < 4 ; i ++)
      {
        Bounds bounds = bolist[i];
        GameObject go = new GameObject("SmokePoint_" + i);
        go.transform.position = bounds.center;
        go.transform.parent  = obj.transform;
        go.transform.rotation  = obj.transform.rotation;
      }
    }
  }
}
