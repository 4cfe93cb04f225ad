/*
 * Builds a small scene by hand and drives it from text. LayOut clears the Scene and adds a floor,
 * a camera that orbits and zooms around that floor, and a manager whose templates are made by
 * Human, Zombie and SetUp without being placed in the scene. Main turns each input line into one
 * Scene.Frame call. It then prints the surviving populations, the lines drawn and the camera state
 * every 100 frames, plus once at the end. Print runs only after at least one frame, so it sees the
 * state those frames left.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

// Does the engine's part: lays out what the scene holds, then runs one frame for each line of
// standard input, whose words name the keys held in that frame and whose number is the wheel value.
public static class Example
{
    public static ExerciseManger LayOut()
    {
        // Clear also resets the stub input, so LayOut can be called once per test without keys or
        // objects carried over.
        Scene.Clear();
        GameObject floor = new GameObject();
        Scene.Add(floor);

        GameObject camera = new GameObject();
        camera.transform.position = new Vector3(0, 50, -80);
        // The test WheelZoomsTowardMaxTimesZoomPos starts its expected size from this 5.
        camera.AddComponent<Camera>().orthographicSize = 5;
        CameraMove cameraMove = camera.AddComponent<CameraMove>();
        cameraMove.target = floor;
        cameraMove.orthographicSizeMin = 0.1f;
        cameraMove.orthographicSizeMax = 10;
        Scene.Add(camera);

        GameObject manager = new GameObject();
        ExerciseManger exerciseManger = manager.AddComponent<ExerciseManger>();
        exerciseManger.Floor = floor;
        // These are ten empty slots. SetUpFillsEachArena expects all ten to hold an obstacle after
        // the first frame.
        exerciseManger.topAvoid = new GameObject[10];
        exerciseManger.bottomAvoid = new GameObject[10];
        // This template gets a radius-3 collider and is never added to the scene.
        exerciseManger.Obstical = new GameObject();
        exerciseManger.Obstical.AddComponent<CollisionsInfo>().radius = 3;
        exerciseManger.topHuman = Human();
        exerciseManger.bottomHuman = Human();
        exerciseManger.topZambie = Zombie();
        exerciseManger.bottomZambie = Zombie();
        Scene.Add(manager);
        return exerciseManger;
    }

    // The prefabs are made but not placed in the scene.
    static GameObject Human()
    {
        GameObject human = new GameObject();
        // Humans get half the zombies' top speed (0.15 against 0.3), and only they get an evade
        // weight.
        SetUp(human.AddComponent<HumanScript>(), 0.15f).evadeWeight = 1;
        return human;
    }
    static GameObject Zombie()
    {
        GameObject zombie = new GameObject();
        ZombieScript zombieScript = zombie.AddComponent<ZombieScript>();
        SetUp(zombieScript, 0.3f).persuitWeight = 1;
        zombieScript.M1 = new Material();
        return zombie;
    }
    /// <summary>
    /// Holds the tuning that humans and zombies share. It returns the same vehicle typed as T, so
    /// callers can set one type-specific weight on the result in one expression.
    /// </summary>
    static T SetUp<T>(T vehicle, float maxSpeed) where T : Vehicle
    {
        // This radius 1 is what the catch and avoidance tests measure against.
        vehicle.gameObject.AddComponent<CollisionsInfo>().radius = 1;
        vehicle.MaxSpeed = maxSpeed;
        vehicle.MaxForce = 0.05f;
        vehicle.mass = 1;
        vehicle.wanderWeight = 0.5f;
        vehicle.avoidWeight = 1;
        vehicle.boundWeight = 1;
        vehicle.sepWeight = 0.5f;
        vehicle.Cdistance = 2;
        vehicle.Cradius = 1;
        vehicle.AngleChange = 0.5f;
        vehicle.MaxAvoidForce = 0.1f;
        vehicle.M2 = new Material();
        vehicle.M3 = new Material();
        // This is a bare object that is never added to the scene, so only its transform is used.
        vehicle.futrePos = new GameObject();
        return vehicle;
    }

    static void Main()
    {
        ExerciseManger manager = LayOut();
        int frame = 0;
        string line;
        // ReadLine gives null at end of input, which ends the loop. A blank line still runs a
        // frame with no keys and a wheel value of 0.
        while ((line = Console.ReadLine()) != null)
        {
            List<KeyCode> keys = new List<KeyCode>();
            float wheel = 0;
            foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                // Numbers are tried first and in invariant culture. If a line holds several
                // numbers, the last one wins. For example, "LeftArrow E 0.5" holds LeftArrow and E
                // with a wheel value of 0.5. Key names are case-sensitive, so "e" is rejected.
                if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float number))
                {
                    wheel = number;
                }
                else if (Enum.TryParse(word, out KeyCode key) && Enum.IsDefined(key))
                {
                    keys.Add(key);
                }
                else
                {
                    // A bad word is reported but does not stop the frame.
                    Console.Error.WriteLine("not a key: " + word);
                }
            }
            Scene.Frame(keys, wheel);
            // After the increment, frame counts the frames already run, so summaries print at 100,
            // 200 and so on.
            if (++frame % 100 == 0)
            {
                Print(frame, manager);
            }
        }
        // This prints the last partial hundred. With empty input, frame stays 0 and nothing
        // prints.
        if (frame % 100 != 0)
        {
            Print(frame, manager);
        }
    }

    static void Print(int frame, ExerciseManger manager)
    {
        Transform camera = Camera.main.transform;
        // GL.lines counts only the lines of the last frame, because the stub resets it every
        // frame.
        Console.WriteLine($"frame {frame}: top {Alive(manager.topHumans)} humans {Alive(manager.topZambies)} zombies, bottom {Alive(manager.bottomHumans)} humans {Alive(manager.bottomZambies)} zombies, {GL.lines} lines, camera at {camera.position} facing {camera.forward} size {Camera.main.orthographicSize:F2}");
    }
    /// <summary>
    /// Destroyed objects compare equal to null here, so they are not counted.
    /// </summary>
    static int Alive(GameObject[] objects) => Array.FindAll(objects, o => o != null).Length;
}
