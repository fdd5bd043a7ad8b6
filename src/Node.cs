/*
 * One cell of the path search grid. It stores walkability, its world centre and grid indices, plus
 * the A* costs and parent link that PathFinding writes during a search.
 */
using UnityEngine;

public class Node
{

    public bool walkable;
    public Vector3 worldPos;

    public int gridX;
    public int gridY;

    /// <summary>
    /// gCost is the cost from the search start and hCost the estimated cost to the goal. fCost is
    /// their sum.
    /// </summary>
    public int gCost;
    public int hCost;

    /// <summary>
    /// Set to the node a search reached this one from; CreatePath follows these links back from the
    /// goal.
    /// </summary>
    public Node parentNode;
    public int fCost
    {
        get
        {
            return gCost + hCost;
        }
    }

    public Node(bool _walkable, Vector3 _worldPos, int _gridX, int _gridY)
    {
        walkable = _walkable;
        worldPos = _worldPos;
        gridX = _gridX;
        gridY = _gridY;
    }


}
