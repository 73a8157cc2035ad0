/*
 * These tests load the maptool and runner scenes by name, so Play.Launch uses SceneManager instead
 * of Boot. Each scene is then driven with the wait, send and drag console commands, and the tests
 * check positions, components, meshes and saved resources. A fresh data folder is set up for each
 * test by the constructor.
 */
using System.Linq;
using UnityEngine;
using VacuumShaders.CurvedWorld;
using Xunit;

/// <summary>The level tool scene and the runner scene, as their commands drive them.</summary>
public class ToolAndRunnerJobs
{
    public ToolAndRunnerJobs()
    {
        Play.NewData();
    }

    [Fact]
    public void MapToolParsesThePiecesAndSavesThemForCreateMap()
    {
        Play.Launch("maptool");
        // One second after launch, the tool has built all twenty pieces as scene objects.
        Play.Do("wait 1");
        string[] names = Enumerable.Range(1, 5).Select(i => "easy" + i).Concat(Enumerable.Range(1, 12).Select(i => "normal" + i)).Concat(new[] { "hard1", "hard2", "hard3" }).ToArray();
        Assert.All(names, n => Assert.NotNull(GameObject.Find(n)));
        Transform easy1 = GameObject.Find("easy1/Obstacles").transform;
        // The positions are compared as formatted strings, so small float differences below the
        // printed precision do not fail the check.
        Assert.Equal(new Vector3(-1, -1.75f, 6.5f).ToString(), easy1.GetChild(2).position.ToString());
        Assert.Equal(6, easy1.GetComponentsInChildren<ObstacleEnter>().Length);
        Assert.True(easy1.GetComponentsInChildren<Jump>().Single().GetComponent<MeshCollider>().convex);
        Transform normal1 = GameObject.Find("normal1/Obstacles").transform;
        Assert.NotNull(normal1.GetComponentsInChildren<MoveObstacle2>().Single(m => m.name == "move_rock(Clone)000"));
        Assert.NotNull(GameObject.Find("normal1/Obstacles/RockEnd(Clone)000"));

        // After CreatePrefab and TestRun, the scene copy of easy1 is gone, hard3 loads from
        // Resources under MapPrefab, and the player reports that gravity is on.
        Play.Do("send MapTool CreatePrefab", "send MapTool TestRun");
        Assert.Null(GameObject.Find("easy1"));
        Assert.Equal("hard3", (Resources.Load("MapPrefab/hard3") as GameObject).name);
        Assert.Contains("gravity on", Play.Do("where Player"));
    }

    [Fact]
    public void FollowKeepsItsParentsBentPosition()
    {
        Play.Launch("runner");
        Play.Do("wait 0.1");
        // Expected x is 2 × 0.001 × 40 × 40 = 3.2, checked to three decimals.
        Assert.Equal(2 * 0.001f * 40 * 40, GameObject.Find("Follower").transform.position.x, 3);
    }

    [Fact]
    public void CameraPanMovesAgainstTheMouse()
    {
        Play.Launch("runner");
        Play.Do("wait 0.1", "drag 100");
        // A drag of 100 moves the camera to x −10, which is the opposite sign at one tenth of the
        // drag.
        Assert.Equal(-10, GameObject.Find("Camera").transform.position.x, 3);
    }

    [Fact]
    public void ChunksScrollAndCarsDriveUntilRemoved()
    {
        Play.Launch("runner");
        Play.Do("wait 1");
        // One second in, Chunk1 has moved from z 50 to z 40.
        Assert.Equal(50 - 10, GameObject.Find("Chunk1").transform.position.z, 1);
        Runner_Car car = Play.Get<Runner_Car>("Car1");
        Assert.InRange(car.speed, 2, 6);
        float z = car.transform.position.z;
        Play.Do("wait 0.5");
        // In half a second a car moves back by 10 × speed × 0.5, so a car with speed 4 moves 20.
        Assert.Equal(z - 10 * car.speed * 0.5f, car.transform.position.z, 1);
        // Dropping the car to y −11 leads to it being removed; Unity's == null is true once the
        // object is destroyed.
        car.transform.position = new Vector3(0, -11, 0);
        Play.Do("wait 14.5");
        Assert.True(car == null && GameObject.Find("Chunk1") == null && GameObject.Find("Chunk2") != null);
    }

    [Fact]
    public void MapLaysItsPiecesAndMovesTheFrontOneBack()
    {
        Play.Launch("runner");
        Play.Do("wait 0.1");
        // Pieces sit 41.28493 apart, and RenNextMap moves Piece0 from the front to the slot after
        // Piece9.
        Assert.Equal(41.28493f * 9, GameObject.Find("Map/Piece9").transform.position.z, 2);
        Play.Do("send Map RenNextMap");
        Assert.Equal(41.28493f * 10, GameObject.Find("Map/Piece0").transform.position.z, 2);
    }

    [Fact]
    public void TempLaysItsChildrenAndMergesTheirMeshes()
    {
        Play.Launch("runner");
        Play.Do("wait 0.1");
        // Tile69 sits at z 690 and is inactive, and the merged mesh has 280 vertices reaching z
        // 690.5.
        Assert.Contains("(0.00, -2.00, 690.00) inactive", Play.Do("where Tile69"));
        Vector3[] merged = Play.Get<MeshFilter>("temp").mesh.vertices;
        Assert.Equal(280, merged.Length);
        Assert.Equal(690.5f, merged.Max(v => v.z));
    }
}
