/*
 * Drives one on-screen maintenance worker who travels between an office and numbered stands and
 * repairs them. Show and Hide create and destroy the visible figure.
 * TryToStartWorkOfMaintenancePerson asks ProductionController for a stand needing repair. Move
 * then picks a path container by start and destination names, and Walk steps through its points:
 * Teleport fires an animator trigger, and SetNewPositionAndScale applies the stored point. On
 * arrival at a stand, a coroutine repairs it until it stops needing maintenance, then
 * CheckWhetherOtherStandShouldBeRepaired chains to another stand or back to the office. Locations
 * are the strings "Office" or "Stand N", and the isMoving and isRepairing flags block new moves.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Assets.Scripts.Production_line;
using UnityEngine;

public class MaintenancePerson : Singleton<MaintenancePerson>
{
    /// <summary>
    /// Each container's name must contain both endpoint names, such as "Office" and "Stand 3". Its
    /// children are the path points, in order.
    /// </summary>
    public List<GameObject> pathContainers;
    public Transform officeTransfrom;
    public float walkSpeed = 0.75f;
    public float repairFrequency = 2;
    private Animator animator;
    /// <summary>
    /// Overwritten in Start with this transform's x scale. SetNewPositionAndScale multiplies each
    /// point's x scale by it.
    /// </summary>
    private float baseScale = 1;
    private bool personIsAlreadyVisible;
    private bool isMoving;
    private bool isRepairing;
    private bool shouldInformAboutMoveCompletionAndStartRepairIfReached;
    private int currentPositionInPath;
    private int teleportTrigger = Animator.StringToHash("teleport");
    private string lastCompletedMove;
    private string endPoint;
    private const string walkKey = "walk";
    private const string repairKey = "work";
    private const string officeLastStand = "Office";
    /// <summary>
    /// Where the next path lookup begins. Walk sets it to the destination on arrival.
    /// </summary>
    private string startPoint;
    private string destination;
    private List<Transform> selectedPath;
    private Transform repairPoint;
    private SpriteRenderer spriteRenderer;

    private void Show()
    {
        if (personIsAlreadyVisible == false)
        {
            personIsAlreadyVisible = true;
            // Reset here because a RepairStand coroutine cut short by hiding exits without calling
            // RepairCompleted, which would leave isRepairing true.
            isRepairing = false;
            startPoint = officeLastStand;

            // The prefab is loaded from Resources and parented to this object, which is itself
            // moved to the office.
            GameObject person = (GameObject)Instantiate(Resources.Load("Animations/Maintenance person animation"), transform);
            gameObject.transform.position = officeTransfrom.position;

            animator = person.GetComponent<Animator>();
            spriteRenderer = person.GetComponent<SpriteRenderer>();
        }
    }

    private void Hide()
    {
        // Destroys the instantiated child, reached through its animator. NoWorker resets the flags
        // afterwards.
        Destroy(animator.gameObject);
    }

    public void AssignWorker()
    {
        Show();
        TryToStartWorkOfMaintenancePerson();
    }

    public void NoWorker()
    {
        if (personIsAlreadyVisible == true)
        {
            Hide();
        }
        personIsAlreadyVisible = false;
        isMoving = false;
    }

    public void TryToReplaceWorker()
    {
        if (Singleton<HumanResources>.Instance.MaintenancePersonIsHired() == false)
        {
            NoWorker();
        }
        else if (this.personIsAlreadyVisible == false)
        {
            AssignWorker();
        }
    }

    public void TryToMoveToStand(Stand stand)
    {
        // Ignored while hidden, travelling or repairing, so an ongoing trip or repair is never
        // redirected from here.
        if (personIsAlreadyVisible && isMoving == false && isRepairing == false)
        {
            shouldInformAboutMoveCompletionAndStartRepairIfReached = false;
            MoveToStand(stand.number);
        }
    }

    public void TryToStartWorkOfMaintenancePerson()
    {
        Stand stand = Singleton<ProductionController>.Instance.GetStandWhichRequiresRepair();

        if (stand != null)
        {
            MoveToStand(stand.number);
        }
        else
        {
            WalkInOffice();
        }
    }

    private void Start()
    {
        startPoint = officeLastStand;
        baseScale = transform.localScale.x;
    }

    public void Walk()
    {
        if (personIsAlreadyVisible == false)
        {
            return;
        }
        // Each call advances through all remaining points by recursion. Teleport only records the
        // point, so the one left in repairPoint is the path's last.
        if (currentPositionInPath < selectedPath.Count)
        {
            Teleport(selectedPath[currentPositionInPath]);
            currentPositionInPath++;
            Walk();
        }
        else
        {
            // An empty path, for example when no container matched, reaches here at once and
            // counts as arrival.
            isMoving = false;

            if (shouldInformAboutMoveCompletionAndStartRepairIfReached)
            {
                currentPositionInPath = 0;
                Walk();
            }
            else
            {
                // The destination becomes the start for the next path lookup.
                startPoint = destination;

                if (destination != officeLastStand)
                {
                    StartRepair();
                }
                else
                {
                    CheckWhetherOtherStandShouldBeRepaired();
                }
            }
        }
    }

    private void CheckWhetherOtherStandShouldBeRepaired()
    {
        Stand stand = Singleton<ProductionController>.Instance.GetStandWhichRequiresRepair();

        // With no stand pending, a worker already at the office is re-placed at the office
        // transform, while one at a stand walks back.
        if (stand == null)
        {
            if (startPoint == officeLastStand)
            {
                WalkInOffice();
            }
            else
            {
                Return();
            }
        }
        else
        {
            MoveToStand(stand.number);
        }
    }

    private void StartRepair()
    {
        animator.SetBool(repairKey, true);

        // destination is "Stand N" here, so GetStandNumber yields N.
        int standNumber = GetStandNumber(destination);
        Stand stand = Singleton<ProductionController>.Instance.GetStand(standNumber);

        StartCoroutine(RepairStand(stand));
    }

    IEnumerator RepairStand(Stand stand)
    {
        isRepairing = true;

        // Stops early if the worker is hidden, and then RepairCompleted is skipped.
        while (personIsAlreadyVisible && stand.StandWillSoonRequireMaintenance())
        {
            // The interval shrinks with the time scale: repairFrequency 2 at timeScale 4 waits 0.5
            // s between repairs.
            yield return new WaitForSeconds(repairFrequency / OfflineIncomeManager.timeScale);

            stand.Repair();
        }

        if (personIsAlreadyVisible)
        {
            RepairCompleted();
        }
    }

    private void RepairCompleted()
    {
        isRepairing = false;

        CheckWhetherOtherStandShouldBeRepaired();
    }

    public void WalkInOffice()
    {
        ClearSelectedPath();
        
        animator.SetBool(repairKey, false);
        Teleport(officeTransfrom);
        shouldInformAboutMoveCompletionAndStartRepairIfReached = true;
    }

    public void Return()
    {
        // A trip already in progress is not redirected to the office.
        if (isMoving == false)
        {
            Move(officeLastStand);
        }
    }

    public void MoveToStand(int number)
    {
        Move("Stand " + number);
    }

    private void Move(string destination)
    {
        // The parameter shadows the field. Storing it lets SelectPath, Walk and StartRepair read
        // the target.
        this.destination = destination;
        isMoving = true;
        shouldInformAboutMoveCompletionAndStartRepairIfReached = false;
        animator.SetBool(repairKey, false);

        SelectPath();
        Walk();
    }

    private void SelectPath()
    {
        ClearSelectedPath();

        foreach (GameObject container in pathContainers)
        {
            string containerName = container.name;

            // Names are matched by substring, and only the first container matching both ends is
            // used.
            if (containerName.Contains(startPoint.ToString()) && containerName.Contains(destination.ToString()))
            {
                foreach (Transform point in container.transform)
                {
                    selectedPath.Add(point.transform);
                }

                // Container children are ordered from the office toward the stand, or from the
                // lower stand number to the higher. Going to the office, or from stand 5 to stand
                // 2, reverses that order.
                bool shouldReversePath = destination == officeLastStand || (startPoint.Equals(officeLastStand) == false && GoesToStandWithHigherNumber() == false);

                // The condition above calls GoesToStandWithHigherNumber only when neither end is
                // the office, since GetStandNumber cannot parse "Office".
                if (shouldReversePath)
                {
                    selectedPath.Reverse();
                }

                break;
            }
        }
    }

    private void ClearSelectedPath()
    {
        if (selectedPath == null)
        {
            selectedPath = new List<Transform>();
        }
        else
        {
            selectedPath.Clear();
        }

        currentPositionInPath = 0;
        // DOKill(false) stops any DOTween tweens on this transform without jumping them to their
        // end values.
        transform.DOKill(false);
    }

    private bool GoesToStandWithHigherNumber()
    {
        int startStand = GetStandNumber(startPoint);
        int destinationStand = GetStandNumber(destination);

        // The comparison is strict, so a trip between equal numbers counts as not higher and its
        // path gets reversed.
        if (startStand < destinationStand)
        {
            return true;
        }
        
        return false;
    }

    private int GetStandNumber(string destination)
    {
        // "Stand 12" splits into "Stand" and "12", giving 12. A name with no second token, such as
        // "Office", throws.
        string[] tmp = destination.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        int standNumber = Convert.ToInt32(tmp[1]);
        return standNumber;
    }

    private void Teleport(Transform repairPoint)
    {
        this.repairPoint = repairPoint;

        // The trigger fires only when the point differs from the current position.
        // SetNewPositionAndScale later applies the move from the stored point.
        if (this.repairPoint.position != transform.position)
        {
            animator.SetTrigger(teleportTrigger);
        }
    }

    public void SetNewPositionAndScale()
    {
        // Point names must be integers, because they become the sprite's sorting order.
        spriteRenderer.sortingOrder = int.Parse(this.repairPoint.name);
        transform.position = this.repairPoint.position;
        // A negative x scale on a point, multiplied by baseScale, mirrors the sprite. The y and z
        // scales stay unchanged.
        transform.localScale = new Vector3(this.repairPoint.localScale.x * baseScale, transform.localScale.y, transform.localScale.z);
    }

    // Elevator animation events that MaintenancePersonAnimationHelper relays; nothing here acts on them.
    public void BrokenElevatorAboutToCrossCenterLine() { }
    public void ShowMaintenancePersonOnScreen() { }
    public void BrokenElevatorAnimationCompleted() { }
    public void LeaveElevator() { }
    public void FixedElevator() { }
}
