/*
 * Finds a shortest-hop route between nodes. findPathWork labels each node reachable from the goal
 * through connect lists with its hop count and a toGoal link one step closer, and FindRoot then
 * follows toGoal links from the start. The labels are stored on the nodes themselves, so each call
 * overwrites the labels left by the previous one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public static class RouteFinder
{
    [Serializable]
    public class Node
    {
        public string name;
        public List<Node> connect;
        public System.Object obj;

        public int cost = 0;
        public Node toGoal;

        public Node()
        {
            connect = new List<Node>();
        }
    }

    public static List<Node> FindRoot( List<Node> allNodes, Node start, Node goal )
    {
        var result = new List<Node>();
        if( start == goal )
        {
            result.Add( start );
            return result;
        }

        // allNodes must include every node reachable from goal, or stale cost and toGoal values
        // may be used; because links follow connect lists outward from goal, start must be
        // reachable from goal.
        findPathWork( allNodes, goal );

        //スタートからゴールまでのパスを得る
        Node p = start;
        for( int i = 0; i < 10000; ++i )
        {
            // A null link means start was never reached from goal, so no route exists.
            if( p == null )
            {
                return null;
            }
            result.Add( p );
            if( p == goal )
            {
                break;
            }

            p = p.toGoal;
        }
        return result;
    }

    //スタートからゴールに向かうルートをcostに蓄積し、ゴールから親を遡っていく
    static void findPathWork( List<Node> allNodes, Node goal )
    {
        var cenR = new List<Node>();
        foreach( var p in allNodes )
        {
            p.toGoal = null;
            p.cost = -1;
        }
        goal.cost = 0;
        cenR.Add( goal );
        while( cenR.Count > 0 )
        {
            var rcv = new List<Node>();
            foreach( var p in cenR )
            {
                foreach( var c in p.connect )
                {
                    var t = p.cost + 1;
                    if( c.cost == -1 || t < c.cost )
                    {
                        c.cost = t;
                        c.toGoal = p;
                        rcv.Add( c );
                    }
                }
            }

            cenR = rcv;
        }
    }
}
