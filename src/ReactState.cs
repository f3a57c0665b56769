/*
 * Plays the react clip; a pending hit takes priority and switches to Hit, otherwise the enemy
 * moves on to Chase once the clip's normalizedTime reaches 0.95.
 */
using UnityEngine;

public class ReactState : IState
{
    private FSM manager;
    private Parameter parameter;
    public ReactState(FSM manager)
    {
        this.manager = manager;
        parameter = manager.parameter;
    }
    public void OnEnter()
    {
        parameter.animator.Play("react");
    }

    public void OnUpdate()
    {
        if (parameter.getHit)
        {
            manager.TransitionState(StateType.Hit);
        }
        else if (parameter.animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.95f)
        {
            manager.TransitionState(StateType.Chase);
        }
    }

    public void OnExit()
    {
    }
}
