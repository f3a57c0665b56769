/*
 * Plays the hit clip, then moves to Death once health is 0 or below, else to Chase when the clip
 * reaches 0.95; leaving clears getHit so a later blow registers again.
 */
using UnityEngine;

public class HitState : IState
{
    private FSM manager;
    private Parameter parameter;
    public HitState(FSM manager)
    {
        this.manager = manager;
        parameter = manager.parameter;
    }
    public void OnEnter()
    {
        parameter.animator.Play("hit");
    }

    public void OnUpdate()
    {
        if (parameter.health <= 0)
        {
            manager.TransitionState(StateType.Death);
        }
        else if (parameter.animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.95f)
        {
            manager.TransitionState(StateType.Chase);
        }
    }

    public void OnExit()
    {
        parameter.getHit = false;
    }
}
