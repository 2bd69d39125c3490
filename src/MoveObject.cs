/*
 * Repeatedly snaps this object to point A and tweens it to point B every repeatRate seconds, and
 * stops repeating when "Game_Ended" fires.
 */
using UnityEngine;
using DG.Tweening;

public class MoveObject : MonoBehaviour
{
    public GameObject pointA;
    public GameObject pointB;
    public float duration;
    public float repeatRate;
    

    void StartMovement()
    {
        transform.position = pointA.transform.position;
        transform.DOMove(pointB.transform.position, duration);
    }
    // Use this for initialization
    void Start ()
    {
        transform.position = pointA.transform.position;
        // The first run is also delayed by repeatRate; until then the object rests at A.
        InvokeRepeating("StartMovement", repeatRate, repeatRate);
    
    }

    private void OnEnable()
    {
        // The listener is added on enable and removed on disable, so only an enabled object
        // reacts.
        EventManager.StartListening("Game_Ended", StopRepeat);
    }

    void StopRepeat()
    {
        if(IsInvoking())
            CancelInvoke();
    }

    void OnDisable()
    {
        EventManager.StopListening("Game_Ended", StopRepeat);
    }
}
