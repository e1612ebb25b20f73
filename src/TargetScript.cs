/*
 * Walks a target through a route of step objects, each carrying TargetActionData. ChangeAction
 * takes the next step's data while no step is running, FinishWaitAction frees the step, and
 * running past the route's end counts as an escape that fails the mission.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

public class TargetScript : MonoBehaviour
{
    public GameObject[] Route;
    private int NextActionIndex = 0;
    private bool InAction = false;

    private GameObject TargetObj;
    private bool IsStarted = false;
    private Citizen CitizenScript;
    private NavMeshAgent NaviMesh;
    private bool IsWalking = false;
    private bool IsDead = false;
    private bool TargetEscaped = false;
    private PlayScreenController PlayScrnCtrl;

    public int MaterialIndex;

    private TargetActionData actionData;

    public void SetTargetObject(GameObject targetObj)
    {
        this.TargetObj = targetObj;
        this.CitizenScript = TargetObj.GetComponent<Citizen>();
        this.NaviMesh = TargetObj.GetComponent<NavMeshAgent>();
        IsStarted = true;
        // Target health is reset to 10 whenever a target object is assigned.
        this.CitizenScript.Health = 10;
    }

    void Start()
    {
        PlayScrnCtrl = GameObject.FindGameObjectWithTag("PlayScreenController").GetComponent<PlayScreenController>();
    }

    private void ChangeAction()
    {
        if (InAction || TargetEscaped || IsDead)
        {
            return;
        }
        // Past the last step the target escapes: the mission fails with Escaped and the target
        // object is destroyed.
        if (NextActionIndex >= Route.Length)
        {
            TargetEscaped = true;
            PlayScrnCtrl.FailedMission(Enums.GameOverType.Escaped);
            Destroy(TargetObj);
            return;
        }
        IsWalking = false;
        GameObject action = Route[NextActionIndex++];
        actionData = action.GetComponent<TargetActionData>();
        InAction = true;
    }

    public void Escape()
    {
        InAction = false;
        // Points at the last step, so the next ChangeAction runs it as Run and the call after that
        // triggers the escape.
        NextActionIndex = Route.Length - 1;
        GameObject action = Route[NextActionIndex];
        actionData = action.GetComponent<TargetActionData>();
        // This sets Type on the route object's own component, so it stays Run for any later
        // reader.
        actionData.Type = Enums.Action.Run;
    }

    private void FinishWaitAction()
    {
        InAction = false;
    }

    void Update()
    {
    }
}
