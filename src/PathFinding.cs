/*
 * Runs an A* search over the Grid on the same GameObject and stores the resulting node path on
 * Grid.path. FindPath expands the open node with the lowest fCost, using GetDistance for both step
 * costs and the estimate to the goal. When it reaches the goal, CreatePath walks the parent links
 * back to build the path.
 */
using System.Collections.Generic;
using UnityEngine;

public class PathFinding : MonoBehaviour
{
    public Grid grid;
    public Transform seeker;
    public Vector3 target;


    void Start()
    {
        // This overwrites any Inspector value, so a Grid component must be on the same GameObject.
        grid = GetComponent<Grid>();
    }
    void Update()
    {
        
    }



    public void FindPath(Vector3 startPos, Vector3 endPos)
    {
        Node startNode = grid.NodeFromWorldPoint(startPos);
        Node endNode = grid.NodeFromWorldPoint(endPos);
        List<Node> openSet = new List<Node>();
        HashSet<Node> closedSet = new HashSet<Node>();
        openSet.Add(startNode);

        while (openSet.Count > 0)
        {

            // Takes the lowest fCost by a linear scan; on a tie, the node with the lower hCost,
            // nearer the goal, wins.
            Node currentNode = openSet[0];
            for (int i = 1; i < openSet.Count; i++)
            {
                if (openSet[i].fCost < currentNode.fCost || (openSet[i].fCost == currentNode.fCost && openSet[i].hCost < currentNode.hCost))
                {
                    currentNode = openSet[i];
                }
            }


            openSet.Remove(currentNode);
            closedSet.Add(currentNode);

            // If the open set empties without reaching the goal, the method returns without
            // changing grid.path.
            if (currentNode == endNode)
            {
                CreatePath(startNode, endNode);
                return;
            }

            foreach (Node neighbour in grid.GetNeighbours(currentNode))
            {
                if (!(neighbour.walkable) || closedSet.Contains(neighbour)) {
                    continue;
                }

                int newCostToNeighbor = currentNode.gCost + GetDistance(currentNode, neighbour);
                // Updates a neighbour when this route is cheaper or when it is first discovered,
                // recording the current node as its parent.
                if (newCostToNeighbor < neighbour.gCost || !openSet.Contains(neighbour))
                {
                    neighbour.gCost = newCostToNeighbor;
                    neighbour.hCost = GetDistance(neighbour, endNode);
                    neighbour.parentNode = currentNode;
                    if (!openSet.Contains(neighbour))
                    {
                        openSet.Add(neighbour);
                    }
                }
            }

        }
    }




    /// <summary>
    /// Counts diagonal steps as 14 and straight steps as 10 on 8-way movement. Example: dx 5 and dy
    /// 2 give 14*2 + 10*3 = 58.
    /// </summary>
    int GetDistance(Node nodeA, Node nodeB)
    {
        int dstX = Mathf.Abs(nodeA.gridX - nodeB.gridX);
        int dstY = Mathf.Abs(nodeA.gridY - nodeB.gridY);
        if (dstX > dstY)
        {
            return 14 * dstY + 10 * (dstX - dstY);
        }
        return 14 * dstX + 10 * (dstY - dstX);
    }
    void CreatePath(Node startNode, Node endNode)
    {
        List<Node> path = new List<Node>();
        Node currentNode = endNode;

        // The start node is not added, so the path begins at the first step. When start and end
        // are the same node, it is empty.
        while (currentNode != startNode)
        {
            path.Add(currentNode);
            currentNode = currentNode.parentNode;
        }
        path.Reverse();

        grid.path = path;

    }
}
