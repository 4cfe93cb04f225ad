/*
 * Checks the scripts' steering, catching, debug drawing and camera control against the stub
 * engine. Each test instance lays out a fresh scene and runs one frame to start it. A test then
 * clears the top arena down to the objects it needs with Keep, places them with Put, runs frames
 * and inspects positions, velocities and array slots. Tests cannot run in parallel, because Scene,
 * Input and GL are static.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The scene is the engine's, one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    static readonly KeyCode[] none = new KeyCode[0];
    /// <summary>
    /// Field initializers run before the constructor body, so the scene is cleared and rebuilt
    /// before the first frame below.
    /// </summary>
    readonly ExerciseManger manager = Example.LayOut();
    readonly GameObject human;
    readonly GameObject zombie;

    public JobTests()
    {
        // The arrays are read only after this frame, which runs Start on every component.
        Scene.Frame(none, 0);
        human = manager.topHumans[0];
        zombie = manager.topZambies[0];
        // The starting zombies are moved far from the humans, so that none is caught by chance.
        foreach (GameObject[] zombies in new[] { manager.topZambies, manager.bottomZambies })
        {
            Put(zombies[0], -40, 90);
            Put(zombies[1], 40, 90);
        }
    }

    /// <summary>
    /// This finds components by exact type name, so a subclass of T would not be found.
    /// </summary>
    static T Script<T>(GameObject gameObject) where T : Component => (T)gameObject.GetComponent(typeof(T).Name);

    // Places the object as a frame would leave it: its position, the cached X and Z, and a velocity.
    static void Put(GameObject gameObject, float x, float z, Vector3 velocity = default)
    {
        gameObject.transform.position = new Vector3(x, gameObject.transform.position.y, z);
        // The cached X and Z are set as well, so they agree with the new position before the next
        // frame refreshes them.
        CollisionsInfo info = Script<CollisionsInfo>(gameObject);
        info.X = x;
        info.Z = z;
        // Obstacles have neither script, so for them only the position and cache change.
        // Acceleration is zeroed so an earlier force does not carry over.
        Vehicle vehicle = (Vehicle)(gameObject.GetComponent("HumanScript") ?? gameObject.GetComponent("ZombieScript"));
        if (vehicle != null)
        {
            vehicle.velocity = velocity;
            vehicle.acceleration = Vector3.zero;
        }
    }

    // Takes every other human, zombie and obstacle out of the top arena.
    void Keep(params GameObject[] kept)
    {
        foreach (GameObject gameObject in manager.topHumans.Concat(manager.topZambies).Concat(manager.topAvoid))
        {
            // Only the top arena is thinned. The bottom arena keeps running untouched.
            if (gameObject != null && !kept.Contains(gameObject))
            {
                Object.Destroy(gameObject);
            }
        }
    }

    static void Frames(int count, params KeyCode[] keys)
    {
        for (int i = 0; i < count; i++)
        {
            Scene.Frame(keys, 0);
        }
    }

    [Fact]
    public void SetUpFillsEachArena()
    {
        var arenas = new[] { (manager.topHumans, manager.topZambies, manager.topAvoid, -1f), (manager.bottomHumans, manager.bottomZambies, manager.bottomAvoid, -12.5f) };
        foreach ((GameObject[] humans, GameObject[] zombies, GameObject[] avoid, float height) in arenas)
        {
            // Each arena has 20 humans and 22 zombie slots, 2 of them filled. The top arena sits
            // at height -1 and the bottom at -12.5.
            Assert.Equal(20, humans.Count(h => h != null));
            Assert.Equal(22, zombies.Length);
            Assert.Equal(2, zombies.Count(z => z != null));
            Assert.Equal(10, avoid.Count(o => o != null));
            Assert.All(avoid.Concat(humans), o => Assert.Equal(height, o.transform.position.y));
            // Every human holds the very array the manager holds. That is why a zombie written
            // into a slot shows up in otherHuman's list in the catch test.
            Assert.All(humans, h => Assert.Same(zombies, Script<HumanScript>(h).zambieChaser));
            Assert.All(zombies.Take(2), z => Assert.Same(humans, Script<ZombieScript>(z).ZombieTarget));
        }
    }

    [Fact]
    public void VehiclesMoveByVelocityWithinMaxSpeedFacingTheirTravel()
    {
        Keep(zombie, human);
        Put(zombie, 0, 0, new Vector3(0, 0, 1));
        Put(human, 0, 20);
        ZombieScript zombieScript = Script<ZombieScript>(zombie);
        // With a mass of 4, acceleration is a quarter of the force, so it cannot be confused with
        // the force itself.
        zombieScript.mass = 4;
        for (int frame = 0; frame < 30; frame++)
        {
            Vector3 before = zombie.transform.position;
            Frames(1);
            Assert.True(zombieScript.velocity.magnitude <= zombieScript.MaxSpeed + 1e-6f);
            // The position moves by exactly one velocity per frame, without deltaTime. The exact
            // equality needs the stub's exact Vector3 comparison.
            Assert.Equal(before + zombieScript.velocity, zombie.transform.position);
            Assert.True((zombie.transform.forward - zombieScript.velocity.normalized).magnitude < 1e-5f);
            Assert.Equal(zombieScript.UltimentForce / 4, zombieScript.acceleration);
        }
        // Starting at z 0 with speed 1, capped at 0.3, the zombie must pass z 3 within 30 frames.
        Assert.True(zombie.transform.position.z > 3);
    }

    [Fact]
    public void HumanFleesANearZombie()
    {
        GameObject farZombie = manager.topZambies[1];
        Keep(zombie, farZombie, human);
        Put(zombie, 0, 0);
        // The far zombie is 40 units to the side. The near one sits 8 units behind the human, so
        // the human should run straight along +z.
        Put(farZombie, 40, 8);
        Put(human, 0, 8);
        Frames(20);
        Assert.True(human.transform.position.z > 9);
        Assert.True(System.Math.Abs(human.transform.position.x) < 0.5f);
        Assert.False(Script<HumanScript>(human).Wander);
    }

    [Fact]
    public void ZombieHuntsTheNearestHuman()
    {
        // The far human comes first in the list.
        GameObject nearHuman = manager.topHumans[1];
        Keep(zombie, nearHuman, human);
        Put(zombie, 0, 0);
        Put(nearHuman, 0, 10);
        // This human is 30 away, against 10 for nearHuman. The zombie must still pick nearHuman,
        // even though this human comes first.
        Put(human, -30, 0);
        Frames(20);
        Assert.Same(nearHuman, Script<ZombieScript>(zombie).Target);
        Assert.True(zombie.transform.position.z > 2);
        Assert.True(System.Math.Abs(zombie.transform.position.x) < 0.5f);
    }

    [Fact]
    public void CaughtHumanBecomesAZombieInTheFirstEmptySlot()
    {
        GameObject otherHuman = manager.topHumans[1];
        Keep(zombie, manager.topZambies[1], human, otherHuman);
        Put(otherHuman, 40, -60);
        // The zombie is 1 unit behind the human and moving toward it at 0.1, so one frame catches
        // it. The new zombie takes slot 2, because slots 0 and 1 hold the first zombies. It
        // appears at the human's spot (0,-1,1), while the catcher has moved one step to z 0.1.
        Put(zombie, 0, 0, new Vector3(0, 0, 0.1f));
        Put(human, 0, 1);
        Frames(1);
        Assert.True(human == null);
        GameObject newZombie = manager.topZambies[2];
        Assert.True(newZombie != null);
        Assert.Equal(new Vector3(0, -1, 1), newZombie.transform.position);
        Assert.Equal(new Vector3(0, -1, 0.1f), zombie.transform.position);
        Assert.Same(newZombie, Script<HumanScript>(otherHuman).zambieChaser[2]);
    }

    [Theory]
    [InlineData(false, 0.1f)]
    [InlineData(true, -0.1f)]
    public void HumanNotReadyOrBehindIsNotEaten(bool ready, float zombieSpeed)
    {
        // One case has a human that is not ready. The other has a zombie moving away at -0.1. In
        // both, the human survives and slot 2 stays empty.
        Keep(zombie, human);
        Put(zombie, 0, 0, new Vector3(0, 0, zombieSpeed));
        Put(human, 0, 1);
        Script<HumanScript>(human).ready = ready;
        Frames(1);
        Assert.True(human != null);
        Assert.True(manager.topZambies[2] == null);
    }

    [Fact]
    public void WithNoSlotFreeTheHumanGoesAndNoZombieIsAdded()
    {
        Keep(zombie, manager.topZambies[1], human);
        for (int i = 2; i < manager.topZambies.Length; i++)
        {
            // Clones of slot 1 fill slots 2 to 21, so no slot is free when the human is caught.
            manager.topZambies[i] = Object.Instantiate(manager.topZambies[1]);
        }
        Put(zombie, 0, 0, new Vector3(0, 0, 0.1f));
        Put(human, 0, 1);
        Frames(1);
        Assert.True(human == null);
        Assert.Equal(22, manager.topZambies.Count(z => z != null));
    }

    [Fact]
    public void DTogglesDebugDrawing()
    {
        // Humans are cast to Vehicle so both lists can join. Empty zombie slots are skipped.
        Vehicle[] vehicles = manager.topHumans.Concat(manager.bottomHumans).Select(Script<HumanScript>).Cast<Vehicle>()
            .Concat(manager.topZambies.Concat(manager.bottomZambies).Where(z => z != null).Select(Script<ZombieScript>)).ToArray();
        // D is held for one frame and released in the next. The assertions come after the release
        // frame, where GetKeyUp is true.
        Frames(1, KeyCode.D);
        Frames(1);
        Assert.True(manager.debugOn);
        Assert.All(vehicles, v => Assert.True(v.debugOn));
        // 40 humans draw 2 lines each and 4 zombies draw 3 each: 80 + 12 = 92.
        Assert.Equal(40 * 2 + 4 * 3, GL.lines);
        HumanScript humanScript = Script<HumanScript>(human);
        Assert.Equal(humanScript.vehiclePosition + (humanScript.velocity + humanScript.acceleration) * 100, humanScript.futrePos.transform.position);
        Frames(1, KeyCode.D);
        Frames(1);
        Assert.False(manager.debugOn);
        Assert.Equal(0, GL.lines);
        // With drawing off, each futrePos is parked at (1000, 1000, 1000).
        Assert.All(vehicles, v => Assert.Equal(new Vector3(1000, 1000, 1000), v.futrePos.transform.position));
    }

    [Fact]
    public void ArrowsOrbitTheCameraAndEFacesTheFloor()
    {
        Transform camera = Camera.main.transform;
        Vector3 start = camera.position;
        // Holding left for 60 frames keeps the distance from the origin, √8900 ≈ 94.34. It turns
        // the horizontal bearing by 20°, so the dot product is cos 20° ≈ 0.9397.
        Frames(60, KeyCode.LeftArrow);
        Assert.Equal(start.magnitude, camera.position.magnitude, 3);
        Vector3 before = new Vector3(start.x, 0, start.z).normalized;
        Vector3 after = new Vector3(camera.position.x, 0, camera.position.z).normalized;
        Assert.Equal(Mathf.Cos(20 * System.MathF.PI / 180), Vector3.Dot(before, after), 4);
        // After one frame with E, the camera faces the origin, where the floor sits.
        Frames(1, KeyCode.E);
        Assert.True((camera.forward - (Vector3.zero - camera.position).normalized).magnitude < 1e-5f);
    }

    [Theory]
    [InlineData(0.3f, 0.2f)]
    [InlineData(5f, 0.1f)]
    public void WheelZoomsTowardMaxTimesZoomPos(float wheel, float zoomPos)
    {
        Scene.Frame(none, wheel);
        CameraMove cameraMove = Script<CameraMove>(Camera.main.gameObject);
        Assert.Equal(zoomPos, cameraMove.zoomPos, 5);
        // A zoomPos of 0.2 gives 5 + (2 − 5) × 0.07 = 4.79. A zoomPos of 0.1 gives 5 + (1 − 5) ×
        // 0.07 = 4.72.
        Assert.Equal(5 + (10 * zoomPos - 5) * 0.07f, Camera.main.orthographicSize, 4);
    }

    [Fact]
    public void CollideMeasuresOnTheFloorPlane()
    {
        GameObject obstacle = manager.topAvoid[0];
        // The height of 30 is ignored: after a frame the cache holds X 2 and Z 3.
        obstacle.transform.position = new Vector3(2, 30, 3);
        Frames(1);
        CollisionsInfo info = Script<CollisionsInfo>(obstacle);
        Assert.Equal((2f, 3f), (info.X, info.Z));
        // The obstacle is at (2,3). The point (5.9,3) is 3.9 away, under 4, which gives true. The
        // point (2,7) is exactly 4 away and (6,6) is 5 away, and both give false.
        Assert.True(info.Collide(1, 5.9f, 3));
        Assert.False(info.Collide(1, 2, 7));
        Assert.False(info.Collide(1, 6, 6));
    }

    [Theory]
    [InlineData(0, 0, 0)]
    [InlineData(50, 0, 1)]
    [InlineData(0, -70, 2)]
    [InlineData(-50, 110, 1)]
    public void BounderiesTellWhichEdgeIsCrossed(float x, float z, int edge)
    {
        HumanScript humanScript = Script<HumanScript>(human);
        humanScript.vehiclePosition = new Vector3(x, -1, z);
        Assert.Equal(edge, humanScript.Bounderies());
    }

    [Theory]
    [InlineData(2f, true)]
    [InlineData(-2f, false)]
    public void OverlappingObstacleAheadPushesSideways(float obstacleZ, bool pushed)
    {
        GameObject obstacle = manager.topAvoid[0];
        Keep(human, obstacle);
        // The human moves along +z at 0.1 with the obstacle 1 unit to its side. Placed ahead, the
        // obstacle yields a sideways push toward −x of size 0.1. Placed behind, it yields none.
        Put(human, 0, 0, new Vector3(0, 0, 0.1f));
        Put(obstacle, 1, obstacleZ);
        Frames(1);
        Vector3 push = Script<HumanScript>(human).Avoidance();
        Assert.Equal(pushed, push.x < -0.05f);
        Assert.Equal(pushed ? 0.1f : 0, push.magnitude, 4);
    }
}
