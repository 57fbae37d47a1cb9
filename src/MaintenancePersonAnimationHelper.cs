/*
 * Relays calls to a MaintenancePerson component on this object or a parent, each public method
 * forwarding to one method on it and doing nothing when none was found.
 */
using UnityEngine;

public class MaintenancePersonAnimationHelper : MonoBehaviour {

    MaintenancePerson myMaintenancePerson;
    void Start ()
    {
        // GetComponentInParent checks this GameObject first, then its ancestors; any relay called
        // before Start runs finds the field null and is skipped.
        myMaintenancePerson = GetComponentInParent<MaintenancePerson>();
    }

    public void Teleport()
    {
        
       if (myMaintenancePerson != null)
            myMaintenancePerson.SetNewPositionAndScale();
    }

    public void BrokenElevatorAboutToCrossCenterLine()
    {
        if (myMaintenancePerson != null)
            myMaintenancePerson.BrokenElevatorAboutToCrossCenterLine();
    }

    public void ShowMaintenancePerson()
    {
        if (myMaintenancePerson != null)
            myMaintenancePerson.ShowMaintenancePersonOnScreen();
    }

    public void BrokenElevatorAnimationCompleted()
    {
        if (myMaintenancePerson != null)
            myMaintenancePerson.BrokenElevatorAnimationCompleted();
    }

    public void LeaveElevator()
    {
        if (myMaintenancePerson != null)
            myMaintenancePerson.LeaveElevator();
    }

    public void FixElevator()
    {
        if (myMaintenancePerson != null)
            myMaintenancePerson.FixedElevator();
    }

}
