/*
 * A shared static maze model used for A* pathfinding over a grid of rooms. setUp must run first:
 * it stores the grid size, the rooms and player1, and counts the rooms. getPath expands cells
 * through getAllNeighbors, which follows each room's connection flags and can skip cells where a
 * player stands. It returns the cells from start to goal as a queue, or an empty queue when there
 * is no path.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public static class PathManager{

    public static GameObject player1;
    public static GameObject player2;
    /// <summary>
    /// Number of non-null rooms; setUp adds to it without resetting it first.
    /// </summary>
    public static int numCoins;
    private static int xLengthOfMaze;
    private static int zLengthOfMaze;
    public static GridRoom[,] rooms;
    private static GameObject coin;
    public static bool isSetup;

    /// <summary>
    /// roomStructure must be at least xlength by zlength, or the counting loop throws.
    /// </summary>
    public static void setUp(int xlength, int zlength, GridRoom[,] roomStructure, GameObject player1){
        xLengthOfMaze = xlength;
        zLengthOfMaze = zlength;
        rooms = roomStructure;
        isSetup= true;
        for(int x=0; x<xlength; x++){
            
            for(int z=0; z<zlength; z++){
                if(roomStructure[x,z] != null) numCoins++;
            }
        }
        PathManager.player1 = player1;
    }

    public static Queue<intVec2> getPath(intVec2 start, intVec2 goal, bool canGoNearPlayer){
        Queue<intVec2> returnMe = new Queue<intVec2>();
        // Only the goal's upper bounds and null room are checked, and the start cell is not
        // validated.
        if(goal.x >= xLengthOfMaze || goal.y >= zLengthOfMaze || rooms[goal.x,goal.y] ==null){
            return returnMe;
        }

        List<intVec2> closedset = new List<intVec2>();
        PriorityQueue<intVec2> openset = new PriorityQueue<intVec2>();
        Dictionary<intVec2, intVec2> cameFrom = new Dictionary<intVec2, intVec2>() ; //maps each node to its previous node in the path
        Dictionary<intVec2, int> g_score = new Dictionary<intVec2, int>(); //maps each node to its cost from the starting node
        Dictionary<intVec2,int> f_score = new Dictionary<intVec2, int>(); //maps each node to its estimated cost to goal

        // The start cell costs nothing so far. For example, start (0,0) with goal (2,3) gets an f
        // of 5.
        g_score[start] = 0;
        f_score[start] = getCostEstimate(start,goal);
        openset.push(f_score[start],start);
        while(!openset.isEmpty()){
            // pop takes the lowest f; ties go to the earliest pushed.
            intVec2 current = openset.pop();
            if(current.x == goal.x && current.y == goal.y){
                // The result runs from start to goal inclusive; when start equals goal it is a
                // single cell.
                return makePath(cameFrom, goal);
            }
            closedset.Add(current);
            List<intVec2> neighbors = getAllNeighbors (current,canGoNearPlayer);

            foreach ( intVec2 neighbor in neighbors){
                if(closedset.Contains(neighbor)){
                    continue;
                }
                // Every move between adjacent rooms costs 1, so g is the step count from start.
                int neighbor_g_cost = g_score[current] +1;
                // g_score[neighbor] is read only when the neighbour is already open, which means
                // it has an entry. push replaces an open item's priority rather than adding a
                // copy, so a cheaper route just lowers its f.
                if(!openset.contains(neighbor) || neighbor_g_cost < g_score[neighbor]){
                    cameFrom[neighbor]=current;
                    g_score[neighbor] = neighbor_g_cost;
                    f_score[neighbor] = g_score[neighbor] + getCostEstimate(neighbor,goal);
                    openset.push(f_score[neighbor],neighbor);
                }
                
            }
        }
        // The open set emptied without reaching the goal, so no path exists.
        return new Queue<intVec2>();
        
    }

    //It's just manhattan distance
    private static int getCostEstimate(intVec2 start, intVec2 goal){
        // For example, (1,2) to (4,0) gives 3 + 2 = 5. Since each step moves one cell, this never
        // overestimates.
        return System.Math.Abs(start.x-goal.x)+System.Math.Abs(start.y-goal.y);
    }

    private static List<intVec2> getAllNeighbors (intVec2 current, bool canGoNearPlayer){
        List<intVec2> returnMe = new List<intVec2>();
        if(!canGoNearPlayer){
            // Turns world x/z into a cell with 3-unit cells, and +1.5 picks the nearest cell. For
            // example, x = 4.6 gives (int)6.1 = 6, and 6/3 = 2.
            intVec2 player1Pos = new intVec2((int)(PathManager.player1.transform.position.x+1.5)/3,(int)(PathManager.player1.transform.position.z+1.5)/3);
            intVec2 player2Pos;
            if(PathManager.player2 != null){
                player2Pos = new intVec2((int)(PathManager.player2.transform.position.x+1.5)/3,(int)(PathManager.player2.transform.position.z+1.5)/3);
            }
            else{
                // With no second player, reuse player1's cell so the checks below test only one
                // player.
                player2Pos = player1Pos;
            }
            
            // A neighbour is added only if the room has that exit and no player's cell is there.
            // Flags must point at in-grid rooms, because neighbours are later indexed into rooms
            // without bounds checks.
            if(rooms[current.x,current.y].hasConnectionDown && (player1Pos.x != current.x || player1Pos.y != current.y-1) && (player2Pos.x != current.x || player2Pos.y != current.y-1)){
                returnMe.Add(new intVec2(current.x,current.y-1));
            }
            if(rooms[current.x,current.y].hasConnectionUp && (player1Pos.x != current.x || player1Pos.y != current.y+1) && (player2Pos.x != current.x || player2Pos.y != current.y+1)){
                returnMe.Add(new intVec2(current.x,current.y+1));
            }
            if(rooms[current.x,current.y].hasConnectionLeft && (player1Pos.x != current.x-1 || player1Pos.y != current.y) && (player2Pos.x != current.x-1 || player2Pos.y != current.y)){
                returnMe.Add(new intVec2(current.x-1,current.y));
            }
            if(rooms[current.x,current.y].hasConnectionRight && (player1Pos.x != current.x+1 || player1Pos.y != current.y) && (player2Pos.x != current.x+1 || player2Pos.y != current.y)){
                returnMe.Add(new intVec2(current.x+1,current.y));
            }
        }
        
        else{
            // Same exits as above, without the player filter.
            if(rooms[current.x,current.y].hasConnectionDown){
                returnMe.Add(new intVec2(current.x,current.y-1));
            }
            if(rooms[current.x,current.y].hasConnectionUp){
                returnMe.Add(new intVec2(current.x,current.y+1));
            }
            if(rooms[current.x,current.y].hasConnectionLeft){
                returnMe.Add(new intVec2(current.x-1,current.y));
            }
            if(rooms[current.x,current.y].hasConnectionRight){
                returnMe.Add(new intVec2(current.x+1,current.y));
            }
        }
        return returnMe;
        
    }

    /// <summary>
    /// Recurses back through cameFrom until it reaches the start, which has no entry, then enqueues
    /// on the way out, so the start comes first.
    /// </summary>
    private static Queue<intVec2> makePath(Dictionary<intVec2,intVec2> cameFrom, intVec2 current){

        Queue<intVec2> returnMe = new Queue<intVec2>();
        if(cameFrom.ContainsKey(current)){
            returnMe= makePath(cameFrom, cameFrom[current]);
            returnMe.Enqueue(current);
        }
        else{
            returnMe.Enqueue(current);
        }
        
        return returnMe;
    }



    

}
