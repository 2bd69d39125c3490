/*
 * Tweens the object to a position, then runs the optional callback and destroys its own
 * GameObject.
 */
using UnityEngine;
using DG.Tweening;
using System;

public class MoveThenDie : MonoBehaviour
{
    Action callBeforDie;
    public void MoveTo(Vector3 toPosition, float duration, Action before_die_callback)
    {
        callBeforDie = before_die_callback;
        transform.DOMove(toPosition, duration).OnComplete(FinishedMoving);
    }

    void FinishedMoving()
    {
        if(callBeforDie != null)
            callBeforDie();
        Destroy(gameObject);
    }
}
