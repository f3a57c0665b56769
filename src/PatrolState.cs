/*
 * Moves the enemy along x toward the current patrol point. It switches to Idle on arrival, React
 * when the target enters the chasePoints range and Hit when hit; an Enemy_Red goes to Attack when
 * its attack line meets targetLayer.
 */
using UnityEngine;

public class PatrolState : IState
{
    private FSM manager;
    private Parameter parameter;
    private int patrolPosition;
    public PatrolState(FSM manager)
    {
        this.manager = manager;
        parameter = manager.parameter;
    }
    public void OnEnter()
    {
        if (!parameter.Enemy_3DSword)
        {
            parameter.animator.Play("walk");
        }
        else
        {
            parameter.animator.SetBool("isrun", true);
        }
    }

    public void OnUpdate()
    {
        //远程怪物攻击
        if (parameter.Enemy_Red)
        {
            // FarAttack is refreshed only for Enemy_Red, so other types keep its current value,
            // and while it is true the enemy moves without turning toward the point.
            parameter.FarAttack = Physics2D.Linecast(parameter.attackPoint1.position, parameter.attackPoint2.position, parameter.targetLayer);
            if (parameter.FarAttack)
            {
               manager.TransitionState(StateType.Attack);
            }
        }

        if (!parameter.FarAttack)
        {
            manager.FlipTo(parameter.patrolPoints[patrolPosition]);
        }
        manager.transform.position = Vector2.MoveTowards(manager.transform.position,
            new Vector2(parameter.patrolPoints[patrolPosition].position.x, manager.transform.position.y),
            parameter.moveSpeed * Time.deltaTime);
        if (parameter.getHit)
        {
            manager.TransitionState(StateType.Hit);
        }
        
        if (parameter.target!=null && parameter.target.position.x >= parameter.chasePoints[0].position.x && parameter.target.position.x <= parameter.chasePoints[1].position.x)
        {
            manager.TransitionState(StateType.React);
        }
        
       
        // Only x distance counts because y is held at the enemy's own height; coming within 0.3
        // units counts as arrival.
        if (Vector2.Distance(manager.transform.position,
                new Vector2(parameter.patrolPoints[patrolPosition].position.x, manager.transform.position.y)) < 0.3f)
        {
            manager.TransitionState(StateType.Idle);
        } 
    }

    /// <summary>
    /// This runs on every exit, not just arrival, so leaving for Hit or React also skips to the
    /// next point; with 3 points the index goes 0, 1, 2, 0.
    /// </summary>
    public void OnExit()
    {
        patrolPosition++;
        if (patrolPosition >= parameter.patrolPoints.Length)
        {
            patrolPosition = 0;
        }
    }
}
