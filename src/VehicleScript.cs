/*
 * Base for the steering agents. Each frame, while TurnOn holds, it moves the object by last
 * frame's acceleration, turns it to face its velocity, then has the subclass compute new steering,
 * which ApplyForce stores as acceleration for the next frame. The helper forces return a desired
 * velocity minus the current one. The range checks use CollisionsInfo's flat x/z distance plus the
 * two radii.
 */
using UnityEngine;

public abstract class Vehicle : MonoBehaviour
{
    public bool debugOn;
    public bool TurnOn;
    public Vector3 vehiclePosition;
    public Vector3 velocity;
    public Vector3 acceleration;
    public Vector3 direction;
    public float MaxSpeed;
    public float mass;
    public Vector3 DesiredPos;
    public Vector3 circleCenter;
    public float Cdistance;
    public Vector3 displacement;
    public float Cradius;
    public float WanderAngle;
    public float AngleChange;
    public Vector3 WanderForce;
    public GameObject cThreat;
    public GameObject Threat;
    public GameObject[] Objects;
    public bool avoid;
    public float MaxAvoidForce;
    // Shared by HumanScript and ZombieScript.
    public Vector3 UltimentForce;
    public Vector3 Closest;
    public GameObject Target;
    public GameObject futrePos;
    public bool top;
    public ExerciseManger Manger;
    public float MaxForce;
    public float wanderWeight;
    public float boundWeight;
    public float sepWeight;
    public float avoidWeight;
    public Material M2;
    public Material M3;
    public virtual void Start()
    {
        debugOn = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (TurnOn == true)
        {
            // Because position updates before steering, a force applied in CalcSteeringForces
            // moves the vehicle only on the next frame.
            UpdatePosition();
            SetTransform();
            CalcSteeringForces();
        }
    }
    void UpdatePosition()
    {
        vehiclePosition = this.transform.position;
        // Velocity is in units per frame, with no Time.deltaTime, so a MaxSpeed of 0.1 moves at
        // most 0.1 units each frame whatever the frame rate.
        velocity += acceleration;
        velocity = Vector3.ClampMagnitude(velocity, MaxSpeed);
        vehiclePosition += velocity;
        direction = velocity.normalized;
        // Clearing acceleration stops forces from one frame piling onto the next.
        acceleration = Vector3.zero;
        this.transform.position = vehiclePosition;
    }
    void SetTransform()
    {
        this.transform.forward = direction;
    }
    public void ApplyForce(Vector3 force)
    {
        // Forces add up until the next UpdatePosition; mass must not be zero.
        acceleration += force / mass;
    }
    public Vector3 Seek(Vector3 targetPosition)//Vehicles Position //Target Pos //Velocity
    {
        DesiredPos = targetPosition - vehiclePosition;
        DesiredPos.Normalize();
        DesiredPos *= MaxSpeed;
        // Example: at the origin moving (0.1, 0, 0) with MaxSpeed 0.1, seeking (0, 0, 10) gives
        // (-0.1, 0, 0.1).
        Vector3 SeekForce =  DesiredPos - velocity;
        return SeekForce;
    }
    public Vector3 Persuit(Vector3 targetPosition, Vector3 targetVelocity)
    {
        // Aims at where the target will be after 50 frames at its per-frame velocity.
        DesiredPos = targetPosition + targetVelocity * 50 - vehiclePosition;
        DesiredPos.Normalize();
        DesiredPos *= MaxSpeed;
        Vector3 PersuitForce = DesiredPos - velocity;
        return PersuitForce;
    }
    public Vector3 Evade(Vector3 targetPosition, Vector3 targetVelocity)
    {
        // Flees that same predicted point; a zero targetVelocity makes it a plain flee.
        Vector3 EvadeDown = vehiclePosition - (targetPosition + targetVelocity * 50);
        EvadeDown.Normalize();
        EvadeDown *= MaxSpeed;
        Vector3 EvadeForce = EvadeDown - velocity;
        return EvadeForce;
    }

    public Vector3 Wander()
    {
        // Calculate Circle
        circleCenter = velocity;
        circleCenter.Normalize();
        circleCenter *= Cdistance;
        // Calculate displacment
        displacement = Vector3.down;
        displacement *= Cradius;
        //Calculate the next Displacement
        WanderAngle += Random.Range(-1f, 2f) * AngleChange - AngleChange * 0.5f;
        if (WanderAngle < -90 ||WanderAngle > 90)
        {
            WanderAngle = 0;
        }
        float len = displacement.magnitude;
        // Only x and z are set, so displacement keeps a y of -Cradius; with Cradius 2 and angle 0
        // it is (2, -2, 0). The result is normalized, so its length is 1 unless it is zero.
        displacement.x = Mathf.Cos(WanderAngle) * len;
        displacement.z = Mathf.Sin(WanderAngle) * len;
        // Calculate Wander
        WanderForce = circleCenter + displacement - velocity;
        WanderForce.Normalize();
        return WanderForce;
    }
    public Vector3 Avoidance()
    {
        // Only the vehicle's own overlap is tested below; the look-ahead point just sets the push
        // direction.
        Vector3 Ahead = vehiclePosition + (velocity + acceleration) * 25;
        CollisionsInfo vehicleCollision = (CollisionsInfo)this.GetComponent("CollisionsInfo");
        cThreat = null;
        Threat = null;
        Vector3 directionToThreat = Vector3.zero;
        Vector3 temp = Vector3.zero;
        Vector3 forward = this.transform.TransformDirection(Vector3.forward);
        for (int i = 0; i < Objects.Length; i++)
        {
            if (Objects[i] != null)
            {
                temp = Objects[i].transform.position - vehiclePosition;
                CollisionsInfo objCollisions = (CollisionsInfo)Objects[i].GetComponent("CollisionsInfo");
                // The first obstacle seeds the nearest one; later ones count only if nearer than
                // the nearest so far, and a farther one leaves Threat as it was.
                if (directionToThreat == Vector3.zero)
                {
                    directionToThreat = temp;
                    cThreat = Objects[i];
                }
                else if (temp.magnitude < directionToThreat.magnitude)
                {
                    directionToThreat = temp;
                    cThreat = Objects[i];
                }
                else { cThreat = null; }
                if (cThreat != null)
                {
                    // A nearest-so-far obstacle becomes the threat only if it overlaps this
                    // vehicle and lies in front; otherwise it clears any earlier threat.
                    if (vehicleCollision.Collide(objCollisions.radius, objCollisions.X, objCollisions.Z) && Vector3.Dot(forward, directionToThreat) > 0)
                    {
                        directionToThreat = temp;
                        Threat = Objects[i];
                        avoid = true;
                    }
                    else
                    {
                        Threat = null;
                        avoid = false;
                    }
                }
            }
        }
        Vector3 avoidForce = Vector3.zero;
        if (Threat != null) //Up and Down Avoidance
        {
            // The push points from the threat to the look-ahead point on x and z and has length
            // MaxAvoidForce.
            avoidForce.x = Ahead.x - Threat.transform.position.x;
            avoidForce.z = Ahead.z - Threat.transform.position.z;
            avoidForce.Normalize();
            avoidForce *= MaxAvoidForce;
        }
        else
        {
            avoidForce *= 0;
        }
        return avoidForce;
    }
    public Vector3 Seperate(GameObject[] Freinds)
    {
        CollisionsInfo vehicleCollision = (CollisionsInfo)this.GetComponent("CollisionsInfo");
        Vector3 SepTargoSum = Vector3.zero;
        foreach (GameObject Sep in Freinds)
        {
            if (Sep != null && Sep != this.gameObject)
            {
                CollisionsInfo SepColl = (CollisionsInfo)Sep.GetComponent("CollisionsInfo");
                // Neighbours within twice their radius push this vehicle away; the vehicle itself,
                // also in the list, is skipped.
                if (vehicleCollision.Collide(SepColl.radius * 2, SepColl.X, SepColl.Z))
                {
                    // Each close neighbour adds a full flee, so the sum grows with the count; the
                    // caller caps it.
                    SepTargoSum += Evade(Sep.transform.position, Vector3.zero);
                }
            }
        }
        return SepTargoSum;
    }
    public int Bounderies()
    {
        // World limits, not tied to the floor: 1 for x outside -45 to 45, checked first, 2 for z
        // outside -65 to 101, 0 inside.
        if (vehiclePosition.x > 45 || vehiclePosition.x < -45)
        {
            return 1;
        }
        else if (vehiclePosition.z > 101 || vehiclePosition.z < -65)
        {
            return 2;
        }
        return 0;
    }
    /// <summary>
    /// Subclasses compute their steering here and must call ApplyForce for it to take effect.
    /// </summary>
    public abstract void CalcSteeringForces();
}
