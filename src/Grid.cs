/*
 * Divides a rectangular area of the XZ plane into square nodes for path search and marks each one
 * walkable or blocked. CreateGrid builds the nodes once at Start. NodeFromWorldPoint maps a world
 * position to a node, and GetNeighbours returns the adjacent nodes. PathFinding uses all three,
 * then stores its result in path, which the editor gizmos draw.
 */
using System.Collections.Generic;
using UnityEngine;

public class Grid : MonoBehaviour
{

    /// <summary>
    /// worldSize.y measures the world z extent, not height.
    /// </summary>
    public Vector2 worldSize;
    public float nodeRadius;
    public LayerMask unwalkableMask;
    private Node[,] grid;
    private float nodeDiameter;
    private int gridSizeX, gridSizeY;
    public Transform person;
    public List<Node> path;

    
    void Start()
    {
        nodeDiameter = nodeRadius * 2;
        // Example: worldSize 30 x 30 with nodeRadius 0.5 gives a 30 x 30 grid.
        gridSizeX = Mathf.RoundToInt(worldSize.x / nodeDiameter);
        gridSizeY = Mathf.RoundToInt(worldSize.y / nodeDiameter);
        CreateGrid();
    }

    private void CreateGrid()
    {
        grid = new Node[gridSizeX, gridSizeY];
        // Grid coordinate y runs along world z. Node (0,0) is the bottom-left corner of the area
        // around transform.position.
        Vector3 worldBottomLeft = transform.position - Vector3.right * worldSize.x / 2 - Vector3.forward * worldSize.y / 2;
        for (int x = 0; x < gridSizeX; x++)
        {
            for (int y = 0; y < gridSizeY; y++)
            {
                Vector3 worldPosition = worldBottomLeft + Vector3.right * (x * nodeDiameter + nodeRadius) + Vector3.forward * (y * nodeDiameter + nodeRadius);
                // A node is blocked if any collider in unwalkableMask overlaps a sphere of
                // nodeRadius at its centre.
                bool walkable = !(Physics.CheckSphere(worldPosition, nodeRadius, unwalkableMask));
                grid[x, y] = new Node(walkable, worldPosition, x, y);
            }
        }
    }


    public Node NodeFromWorldPoint(Vector3 worldPosition)
    {
        // Measures position from -worldSize/2 in world x and z and clamps it, so points outside
        // the area map to the nearest edge node. Example: worldSize.x 30 and x = 6 give 0.7, and
        // 29 * 0.7 = 20.3 rounds to column 20.
        float percentX = ((worldPosition.x + worldSize.x / 2) / (worldSize.x));
        float percentY = ((worldPosition.z + worldSize.y / 2) / (worldSize.y));
        percentX = Mathf.Clamp01(percentX);
        percentY = Mathf.Clamp01(percentY);
        int x = Mathf.RoundToInt((gridSizeX - 1) * percentX);
        int y = Mathf.RoundToInt((gridSizeY - 1) * percentY);
        return grid[x, y];
    }

    public List<Node> GetNeighbours(Node node)
    {
        // Returns all eight surrounding nodes, diagonals included. Edge nodes get five and corner
        // nodes three, and blocked nodes are included.
        List<Node> neighbours = new List<Node>();
        for (int x = -1; x <= 1; x++)
        {
            for (int y = -1; y <= 1; y++)
            {
                if (x == 0 && y == 0)
                {
                    continue;
                }
                int checkX = node.gridX + x;
                int checkY = node.gridY + y;

                if (checkX >= 0 && checkX < gridSizeX && checkY >= 0 && checkY < gridSizeY)
                {
                    neighbours.Add(grid[checkX, checkY]);
                }
            }
        }
        return neighbours;
    }




    private void OnDrawGizmos()
    {
        Gizmos.DrawWireCube(transform.position, new Vector3(worldSize.x, 1, worldSize.y));
        if (grid != null)
        {
            // Later colour rules override earlier ones: white is walkable, red blocked, black on
            // the path, and cyan the node under person.
            Node playerNode = NodeFromWorldPoint(person.position);
            foreach (Node n in grid)
            {
                Gizmos.color = (n.walkable) ? Color.white : Color.red;
                if (path != null)
                    if (path.Contains(n))
                        Gizmos.color = Color.black;
                if (playerNode == n)
                    Gizmos.color = Color.cyan;
                Gizmos.DrawCube(n.worldPos, Vector3.one * (nodeDiameter - 0.1f));
            }
        }
    }



}
