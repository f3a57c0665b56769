/*
 * Idle behaviour that leaves for Hit, React or Patrol after idleTime seconds.
 */
using UnityEngine;

public class IdleState : IState
{
    private FSM manager;

    private Parameter parameter;

    private float timer;
    public IdleState(FSM manager)
    {
        this.manager = manager;
        parameter = manager.parameter;
    }
    public void OnEnter()
    {
        if (parameter.Enemy_3DSword)
        {
            parameter.animator.SetBool("isrun",false);
        }
        else
        {
            parameter.animator.Play("idle");
        }
    }

    public void OnUpdate()
    {
        timer += Time.deltaTime;
        if (parameter.getHit)
        {
             Debug.Log("成功进入受伤状态"); 
            manager.TransitionState(StateType.Hit);
        }

        // None of the checks returns early, so one update can switch twice: if hit while the
        // target is in range, Hit is entered and then at once replaced by React, and the timer
        // check then fails because OnExit zeroed timer.
        if (parameter.target != null && parameter.target.position.x >= parameter.chasePoints[0].position.x && parameter.target.position.x <= parameter.chasePoints[1].position.x)
        {
            manager.TransitionState(StateType.React);
        }
        
        if (timer>=parameter.idleTime)
        {
            manager.TransitionState(StateType.Patrol);
        }
    }

    public void OnExit()
    {
        timer = 0;
    }
}
