/*
 * Steers one human: it flees any zombie in range or else wanders, then adds obstacle avoidance, a
 * push back toward the origin when out of bounds, and separation from its group's humans, before
 * capping and applying the force. Vehicle.Update calls CalcSteeringForces each frame after moving.
 * The first pass sets ready, which ZombieScript.eatHuman requires before it will eat this human.
 */
using UnityEngine;

public class HumanScript : Vehicle
{
    public new bool Wander;
    public bool ready;
    public GameObject[] zambieChaser;
    public float evadeWeight;
    public override void Start()
    {
        UltimentForce = Vector3.zero;
        TurnOn = true;
        ready = false;
        // Replaces the prefab reference with this human's own marker clone, which OnRenderObject
        // moves.
        futrePos = Instantiate(futrePos);
        base.Start();
    }
    public override void CalcSteeringForces()
    {
        this.UltimentForce = Vector3.zero;
        this.Closest = Vector3.zero;
        Target = null;
        for (int i = 0; i < zambieChaser.Length; i++)
        {
            if (zambieChaser[i] != null)
            {
                Vector3 temp = vehiclePosition - zambieChaser[i].transform.position;
                // A zero Closest means no zombie has been measured yet this pass.
                if (Closest.magnitude > temp.magnitude || Closest == Vector3.zero)
                {
                    Closest = temp;
                    Target = zambieChaser[i];
                }
                if (Target != null)
                {
                    ZombieScript zambieChaserTarget = (ZombieScript)zambieChaser[i].GetComponent("ZombieScript");
                    CollisionsInfo humanColl = (CollisionsInfo)this.GetComponent("CollisionsInfo");
                    CollisionsInfo zombieColl = (CollisionsInfo)zambieChaser[i].GetComponent("CollisionsInfo");
                    // Two rings: with zombie radius 1, zombies nearer than 30 plus this human's
                    // radius are evaded, and inside 10 plus that radius the zombie's velocity is
                    // ignored, so the human flees its current spot instead of where it will be 50
                    // frames on.
                    if (humanColl.Collide(zombieColl.radius * 30, zombieColl.X, zombieColl.Z))
                    {
                        if (humanColl.Collide(zombieColl.radius * 10, zombieColl.X, zombieColl.Z))
                        {
                            this.UltimentForce += Evade(zambieChaser[i].transform.position, Vector3.zero) * evadeWeight;
                        }
                        else
                        {
                            this.UltimentForce += Evade(zambieChaser[i].transform.position, zambieChaserTarget.velocity) * evadeWeight;
                        }
                        Wander = false;
                    }
                    else if (Target == zambieChaser[i])
                    {
                        // Wanders only while even the nearest zombie so far is out of range, so no
                        // evade force has been added yet.
                        this.UltimentForce = Wander() * wanderWeight;
                        Wander = true;
                    }
                }
            }
        }
        // The flee or wander part is capped on its own before the other forces join, and the total
        // is capped again below.
        this.UltimentForce = Vector3.ClampMagnitude(UltimentForce, this.MaxForce);
        this.UltimentForce += this.Avoidance() * avoidWeight;
        // Past x of 45 the pull toward the origin keeps only its x part; past the z limits it
        // keeps only its z part; x is checked first.
        if (Bounderies() == 1)
        {
            Vector3 bounds = Seek(Vector3.zero) * boundWeight; 
            bounds.z = 0;
            this.UltimentForce += bounds;
        }
        else if (Bounderies() == 2)
        {
            Vector3 bounds = Seek(Vector3.zero) * boundWeight;
            bounds.x = 0;
            this.UltimentForce += bounds;
        }
        if (top)
        {
            this.UltimentForce += this.Seperate(Manger.topHumans) * sepWeight;
        }
        else
        {
            this.UltimentForce += this.Seperate(Manger.bottomHumans) * sepWeight;
        }
        // Flattening keeps humans at their floor's height.
        this.UltimentForce.y = 0;
        this.UltimentForce = Vector3.ClampMagnitude(UltimentForce, this.MaxForce);
        ApplyForce(UltimentForce);
        ready = true;
    }
    void OnRenderObject()
    {
        if (debugOn == true)
        {
            M2.SetPass(0);
            GL.Begin(GL.LINES);
            GL.Vertex(this.transform.position);
            GL.Vertex(this.transform.position + transform.forward * 5);
            GL.End();
            M3.SetPass(0);
            GL.Begin(GL.LINES);
            GL.Vertex(this.transform.position);
            GL.Vertex(this.transform.position + transform.right * 5);
            GL.End();
            // The marker shows where the human would be after 100 more frames at its current
            // velocity plus acceleration; when debug is off it is parked at 1000 on every axis.
            futrePos.transform.position = vehiclePosition + (velocity + acceleration) * 100;
        }
        else
        {
            futrePos.transform.position = new Vector3(1000, 1000, 1000);
        }
    }
}
