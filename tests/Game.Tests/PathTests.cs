/*
 * Checks PriorityQueue and PathManager.getPath. Open tests a one-cell move against the side flags
 * of the room being left. Walk is a breadth-first reference that gives the shortest step count to
 * each cell, and getPath's lengths and steps are compared with it.
 */
using System.Collections.Generic;
using Xunit;

public class PathTests {
	[Fact]
	public void PopGivesTheSmallestPriorityAndPushReplacesAQueuedOne() {
		// "a" is pushed twice, first at 5 and then at 0, and only the 0 entry remains, so it pops
		// first. "b" and "d" share priority 1 and pop in push order. After the four pops the queue
		// is empty.
		var queue = new PriorityQueue<string>();
		queue.push(5, "a");
		queue.push(1, "b");
		queue.push(3, "c");
		queue.push(1, "d");
		queue.push(0, "a");
		Assert.Equal(new[] { "a", "b", "d", "c" }, new[] { queue.pop(), queue.pop(), queue.pop(), queue.pop() });
		Assert.True(queue.isEmpty());
	}

	/// <summary>
	/// The result is true only for a move of one cell along a single axis through the matching open
	/// side of room. Diagonal or longer moves give false.
	/// </summary>
	public static bool Open(GridRoom room, intVec2 from, intVec2 to) {
		int dx = to.x - from.x, dz = to.y - from.y;
		return dx == 1 && dz == 0 && room.hasConnectionRight || dx == -1 && dz == 0 && room.hasConnectionLeft
			|| dz == 1 && dx == 0 && room.hasConnectionUp || dz == -1 && dx == 0 && room.hasConnectionDown;
	}

	/// <summary>
	/// Breadth-first search records each cell at the first, and so smallest, step count that
	/// reaches it. A null blocked blocks nothing; otherwise that cell is never entered.
	/// </summary>
	static Dictionary<intVec2, int> Walk(GridRoom[,] rooms, intVec2 start, intVec2 blocked = null) {
		var steps = new Dictionary<intVec2, int> { [start] = 0 };
		var todo = new Queue<intVec2>(steps.Keys);
		while (todo.Count > 0) {
			intVec2 at = todo.Dequeue();
			foreach (intVec2 next in new[] { new intVec2(at.x + 1, at.y), new intVec2(at.x - 1, at.y), new intVec2(at.x, at.y + 1), new intVec2(at.x, at.y - 1) })
				if (Open(rooms[at.x, at.y], at, next) && !steps.ContainsKey(next) && !next.Equals(blocked)) {
					steps[next] = steps[at] + 1;
					todo.Enqueue(next);
				}
		}
		return steps;
	}

	[Fact]
	public void GetPathIsAShortestWalkThroughOpenSides() {
		Play.Game();
		GridRoom[,] rooms = PathManager.rooms;
		// The twelve start cells are the first twelve reached from (0,0). Each is checked against
		// every goal Walk reaches from it.
		var starts = new List<intVec2>(Walk(rooms, new intVec2(0, 0)).Keys).GetRange(0, 12);
		foreach (intVec2 start in starts)
			foreach (var goal in Walk(rooms, start)) {
				intVec2[] path = PathManager.getPath(start, goal.Key, true).ToArray();
				Assert.Equal(goal.Value, path.Length - 1);
				Assert.Equal(start, path[0]);
				Assert.Equal(goal.Key, path[path.Length - 1]);
				for (int i = 1; i < path.Length; i++) Assert.True(Open(rooms[path[i - 1].x, path[i - 1].y], path[i - 1], path[i]));
			}
		// Kept away from players, the walk goes round player 1's room alone.
		Play.Stand(starts[5].x, starts[5].y);
		foreach (var goal in Walk(rooms, starts[0], starts[5]))
			Assert.Equal(goal.Value, PathManager.getPath(starts[0], goal.Key, false).Count - 1);
	}

	[Fact]
	public void GetPathIsEmptyForAGoalOutsideTheMazeOrWithNoRoom() {
		Play.Game();
		var start = new intVec2(0, 0);
		// Index 10 lies just past the grid's 0 to 9 range.
		Assert.Empty(PathManager.getPath(start, new intVec2(10, 0), true));
		Assert.Empty(PathManager.getPath(start, new intVec2(0, 10), true));
		int empty = 0;
		for (int x = 0; x < 10; x++)
			for (int z = 0; z < 10; z++)
				if (PathManager.rooms[x, z] == null) {
					Assert.Empty(PathManager.getPath(start, new intVec2(x, z), true));
					empty++;
				}
		// The maze must have at least one empty cell, so the loop above checks something.
		Assert.True(empty > 0);
	}
}
