/*
 * Steers one zombie toward the nearest living human in its group, seeking it when close and
 * pursuing its predicted position when farther, and tries to eat every human it checks. It
 * wanders, with the boundary pull, only when no human remains. Separation from its group's zombies
 * and obstacle avoidance are added in every case before one cap. Eating destroys the human and
 * clones the zombie in slot 0 of the group's array into the first empty slot, at the human's spot.
 */
using UnityEngine;

public class ZombieScript : Vehicle
{
    public new bool Wander;
    public GameObject[] ZombieTarget;
    public float persuitWeight;
    public Material M1;
    public override void Start()
    {
        UltimentForce = Vector3.zero;        
        TurnOn = true;
        // Each zombie moves its own clone of the marker prefab.
        futrePos = Instantiate(futrePos);
        Wander = false;
        base.Start();
    }
    public override void CalcSteeringForces()
    {
        this.UltimentForce = Vector3.zero;
        this.Closest = Vector3.zero;
        Target = null;
        // Zombies keep the nearest human; the chase force is set anew for each closer one found, so
        // only the nearest counts.
        for (int i = 0; i < ZombieTarget.Length; i++)
        {
            if (ZombieTarget[i] != null)
            {
                Vector3 temp = ZombieTarget[i].transform.position - vehiclePosition;
                if (Closest.magnitude > temp.magnitude || Closest == Vector3.zero)
                {
                    Closest = temp;
                    Target = ZombieTarget[i];
                }
                if (Target != null)
                {
                    HumanScript huamnScript = (HumanScript)Target.GetComponent("HumanScript");
                    CollisionsInfo zombieColl = (CollisionsInfo)this.GetComponent("CollisionsInfo");
                    CollisionsInfo humanColl = (CollisionsInfo)Target.GetComponent("CollisionsInfo");
                    // With human radius 1, a human nearer than 20 plus this zombie's radius is
                    // sought directly; farther out the zombie aims 50 frames ahead of it.
                    if (zombieColl.Collide(humanColl.radius * 20, humanColl.X, humanColl.Z))
                    {
                        UltimentForce = Seek(Target.transform.position) * persuitWeight;
                    }
                    else
                    {
                        UltimentForce = Persuit(Target.transform.position, huamnScript.velocity) * persuitWeight;
                    }
                }
                // Runs for every living human in the array, not only the current target.
                eatHuman(ZombieTarget[i]);
            }
        }
        // Target stays null only when every slot is empty, that is, when all humans in the group
        // have been eaten.
        if (Target == null)
        {
            UltimentForce += Wander() * wanderWeight;
            Wander = true;
            if (Bounderies() == 1)
            {
                Vector3 bounds = Seek(Vector3.zero) * boundWeight;
                bounds.z = 0;
                UltimentForce += bounds;
            }
            else if (Bounderies() == 2)
            {
                Vector3 bounds = Seek(Vector3.zero) * boundWeight;
                bounds.x = 0;
                UltimentForce += bounds;
            }
        }
        if (top)
        {
            this.UltimentForce += this.Seperate(Manger.topZambies) * sepWeight;
        }
        else
        {
            this.UltimentForce += this.Seperate(Manger.bottomZambies) * sepWeight;
        }
        this.UltimentForce += this.Avoidance() * avoidWeight;
        // Avoidance joins before the single cap; flattening y afterwards can leave the applied
        // force below MaxForce.
        this.UltimentForce = Vector3.ClampMagnitude(UltimentForce, this.MaxForce);
        this.UltimentForce.y = 0;
        ApplyForce(UltimentForce);
    }
    void OnRenderObject()
    {
        if (debugOn == true)
        {
            if (Target != null)
            {
                // M1 draws a line to the target; M2 and M3 draw the forward and right axes.
                M1.SetPass(0);
                GL.Begin(GL.LINES);
                GL.Vertex(this.transform.position);
                GL.Vertex(Target.transform.position);
                GL.End();
            }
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
            futrePos.transform.position = vehiclePosition + (velocity + acceleration) * 100;
        }
        else
        {
            futrePos.transform.position = new Vector3(1000, 1000, 1000);
        }
     }
    public void eatHuman(GameObject HumanMeat)
    {
        Vector3 forward = this.transform.TransformDirection(Vector3.forward);
        GameObject[] Zombies;
        if (top)
        {
            Zombies = Manger.topZambies;
        }
        else
        {
            Zombies = Manger.bottomZambies;
        }
        CollisionsInfo zombieColl = (CollisionsInfo)this.GetComponent("CollisionsInfo");
        HumanScript humanScript = (HumanScript)HumanMeat.GetComponent("HumanScript");
        Vector3 temp = HumanMeat.transform.position - vehiclePosition;
        CollisionsInfo humanCollsion = (CollisionsInfo)HumanMeat.GetComponent("CollisionsInfo");
        // Eating needs the radii to overlap, the human to lie in front, and the human to have run
        // at least one steering pass.
        if (zombieColl.Collide(humanCollsion.radius, humanCollsion.X, humanCollsion.Z) && Vector3.Dot(forward, temp) > 0 && humanScript.ready == true)
        {
            // Slot 0 serves as the template for every new zombie.
            GameObject newZombie = Zombies[0]; 
            Destroy(humanScript.futrePos);
            Destroy(HumanMeat);
            // Destroy waits for the frame's end, so another zombie must not eat this human too.
            humanScript.ready = false;
            bool placed = false;
            int i = 0;
            // With 22 slots and 2 starting zombies, the 20 spare slots fit every human in the
            // group; if none were free, the human would still be gone and no zombie would be made.
            while (!placed && i < Zombies.Length)
            {
                if (Zombies[i] == null)
                {
                    Zombies[i] = Instantiate(newZombie);
                    // Only the clone is placed at the human's spot.
                    Zombies[i].transform.position = HumanMeat.transform.position;
                    placed = true;
                }
                else
                {
                    i++;
                }
            }
        }
    }
}
