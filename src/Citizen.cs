using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class Citizen : MonoBehaviour
{
    NavMeshAgent NavMesh;

    Transform Dest;

    public int Health = 100;

    public SkinnedMeshRenderer SMR;

    Animator AnimatorC;

    public bool IsDead;

    float DeathTime;

    Vector3 DeathEndPos;
    Vector3 DeathStartPos;

    PlayScreenController PlayScrnCtrl;

    void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {
        Health = LevelsManager.Instance.ActiveMission.Health;
        PlayScrnCtrl = GameObject.FindGameObjectWithTag("PlayScreenController").GetComponent<PlayScreenController>();

        GameObject[] RunLocs = GameObject.FindGameObjectsWithTag("Spawn");
        
        if (this.gameObject.tag == "Citizen")
        {
        }
    }

    /// <summary>
    /// Material textures of enemy will change depending on what difficulty enemy is on
    /// </summary>
    /// <param name="mat"></param>
    public void SetMaterial(Material mat)
    {
        SMR.material = mat;
    }

    public void SetDestination(Vector3 dest, Enums.Action action)
    {
       
    }

    /// <summary>
    /// Only called from the distracted node
    /// </summary>
    public void ActivateIdleState()
    {
        
    }


    void Update()
    {
        if (IsDead)
        {
            float distCovered = (Time.time - DeathTime) * 1f;
            float fractionOfJourney = distCovered / 1.15f;
            return;
        }
    }

    public void RunForestRun()
    {
    }

    /// <summary>
    /// Called from the animator file
    /// </summary>
    public void WalkAnim()
    {
       
    }

}
