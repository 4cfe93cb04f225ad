/*
 * Builds two separate simulations, a top one at height -1 and a bottom one at -12.5, each with
 * obstacles, 20 humans and 2 zombies. Each is made by moving a prefab to a random spot and cloning
 * it, then handing the clone its group's arrays and a reference back to this manager. A group's
 * humans and zombies share these same arrays, so zombies that ZombieScript.eatHuman later puts
 * into null slots of the zombie array are seen by every agent without rewiring. Each frame a
 * release of D flips debugOn, which is then copied into every living human and zombie.
 */
using UnityEngine;

public class ExerciseManger : MonoBehaviour
{
    public bool debugOn;
    public GameObject[] topHumans;
    public GameObject[] bottomHumans;
    public GameObject[] topZambies;
    public GameObject[] bottomZambies;
    public GameObject[] topAvoid;
    public GameObject[] bottomAvoid;
    public GameObject Obstical;
    public GameObject Floor;
    public GameObject topHuman;
    public GameObject bottomHuman;
    public GameObject topZambie;
    public GameObject bottomZambie;
    // Start is called before the first frame update
    void Start()
    {
        TopSetUp();
        BottomSetUp();
    }

    // Update is called once per frame
    void Update()
    {
        // The else keeps one release from flipping twice: once the first branch sets debugOn true,
        // the second condition would also hold in the same frame.
        if (Input.GetKeyUp(KeyCode.D) && debugOn == false)
        {
            Debug.Log("Change");
            debugOn = true;
        }
        else if (Input.GetKeyUp(KeyCode.D) && debugOn == true)
        {
            Debug.Log("Change");
            debugOn = false;
        }
        // Null checks skip eaten humans, which are destroyed and then compare equal to null, and
        // zombie slots not yet filled.
        foreach(GameObject Human in topHumans)
        {
            HumanScript HumanSriptTop;
            if (Human != null)
            {
                HumanSriptTop = (HumanScript)Human.GetComponent("HumanScript");
                HumanSriptTop.debugOn = debugOn;
            }
        }
        foreach (GameObject Human in bottomHumans)
        {
            HumanScript humanSript;
            if(Human != null)
            {
                humanSript = (HumanScript)Human.GetComponent("HumanScript");
                humanSript.debugOn = debugOn;
            }
        }
        foreach(GameObject zambies in topZambies)
        {
            ZombieScript zambieSript;
            if(zambies != null)
            {
                zambieSript = (ZombieScript)zambies.GetComponent("ZombieScript");
                zambieSript.debugOn = debugOn;
            }
        }
        foreach (GameObject zambies in bottomZambies)
        {
            ZombieScript zambieSript;
            if (zambies != null)
            {
                zambieSript = (ZombieScript)zambies.GetComponent("ZombieScript");
                zambieSript.debugOn = debugOn;
            }
        }
    }
    public void TopSetUp()
    {
        for (int i = 0; i < topAvoid.Length; i++)
        {
            // The prefab itself is moved before each Instantiate so the clone starts there, within
            // 38 units of the floor's centre on x and z; topAvoid keeps the length given in the
            // Inspector.
            Obstical.transform.position = new Vector3(Random.Range(Floor.transform.position.x - 38, Floor.transform.position.x + 38), -1, Random.Range(Floor.transform.position.z - 38, Floor.transform.position.z + 38));
            topAvoid[i] = Instantiate(Obstical);
        }
        // Replaces whatever array the Inspector held.
        topHumans = new GameObject[20];
        // Two more slots than humans: slots 0 and 1 hold the starting zombies and the other 20
        // stay null, one for each human that can be turned.
        topZambies = new GameObject[topHumans.Length+2];
        topZambie.transform.position = new Vector3(Random.Range(Floor.transform.position.x - 48, Floor.transform.position.x + 48), -1, Random.Range(Floor.transform.position.z - 48, Floor.transform.position.z + 48));
        topZambies[0] = Instantiate(topZambie);
        topZambie.transform.position = new Vector3(Random.Range(Floor.transform.position.x - 48, Floor.transform.position.x + 48), -1, Random.Range(Floor.transform.position.z - 48, Floor.transform.position.z + 48));
        topZambies[1] = Instantiate(topZambie);
        for (int i = 0; i < topHumans.Length; i++)
        {
            // Humans start within 14 units of the floor's centre, zombies within 48.
            topHuman.transform.position = new Vector3(Random.Range(Floor.transform.position.x - 14, Floor.transform.position.x + 14), -1, Random.Range(Floor.transform.position.z - 14, Floor.transform.position.z + 14));
            topHumans[i] = Instantiate(topHuman);
            HumanScript HumanSriptTop = (HumanScript)topHumans[i].GetComponent("HumanScript");
            // Every human gets the same array objects, not copies, so later changes to them are
            // shared.
            HumanSriptTop.Objects = topAvoid;
            HumanSriptTop.zambieChaser = topZambies;
            HumanSriptTop.Manger = this;
            HumanSriptTop.top = true;
        }
        // Only the two starting zombies are set up here.
        for (int i = 0; i < 2; i++)
        {
            ZombieScript zambieSript = (ZombieScript)topZambies[i].GetComponent("ZombieScript");
            zambieSript.ZombieTarget = topHumans;
            zambieSript.Objects = topAvoid;
            zambieSript.Manger = this;
            zambieSript.top = true;
        }
    }
    /// <summary>
    /// Same build as TopSetUp, at height -12.5 with top set to false, so bottom agents read the
    /// manager's bottom arrays.
    /// </summary>
    public void BottomSetUp()
    {
        for (int i = 0; i < bottomAvoid.Length; i++)
        {
            Obstical.transform.position = new Vector3(Random.Range(Floor.transform.position.x - 38, Floor.transform.position.x + 38), -12.5f, Random.Range(Floor.transform.position.z - 38, Floor.transform.position.z + 38));
            bottomAvoid[i] = Instantiate(Obstical);
        }
        bottomHumans = new GameObject[20];
        bottomZambies = new GameObject[bottomHumans.Length+2];
        bottomZambie.transform.position = new Vector3(Random.Range(Floor.transform.position.x - 48, Floor.transform.position.x + 48), -12.5f, Random.Range(Floor.transform.position.z - 48, Floor.transform.position.z + 48));
        bottomZambies[0] = Instantiate(bottomZambie);
        bottomZambie.transform.position = new Vector3(Random.Range(Floor.transform.position.x - 48, Floor.transform.position.x + 48), -12.5f, Random.Range(Floor.transform.position.z - 48, Floor.transform.position.z + 48));
        bottomZambies[1] = Instantiate(bottomZambie);
        for (int i = 0; i < bottomHumans.Length; i++)
        {
            bottomHuman.transform.position = new Vector3(Random.Range(Floor.transform.position.x - 14, Floor.transform.position.x + 14), -12.5f, Random.Range(Floor.transform.position.z - 14, Floor.transform.position.z +14));
            bottomHumans[i] = Instantiate(bottomHuman);
            HumanScript humanSript = (HumanScript)bottomHumans[i].GetComponent("HumanScript");
            humanSript.Objects = bottomAvoid;
            humanSript.zambieChaser = bottomZambies;
            humanSript.Manger = this;
            humanSript.top = false;
        }
        for (int i = 0; i < 2; i++)
        {
            ZombieScript zambieSript = (ZombieScript)bottomZambies[i].GetComponent("ZombieScript");
            zambieSript.ZombieTarget = bottomHumans;
            zambieSript.Objects = bottomAvoid;
            zambieSript.Manger = this;
            zambieSript.top = false;
        }
    }
}
