using UnityEngine;

public class ChaseState : IState
{
    private FSM manager;
    private Parameter parameter;
    public ChaseState(FSM manager)
    {
        this.manager = manager;
        parameter = manager.parameter;
    }
    public void OnEnter()
    {
        if (parameter.Enemy_3DSword)
        {
            parameter.animator.SetBool("isrun", true);
        }
        else
        {
            parameter.animator.Play("walk");
        }
    }

    public void OnUpdate()
    {
        if (parameter.getHit)
        {
            manager.TransitionState(StateType.Hit);
            return;
        }
        // A lost target, or the enemy leaving the chase range, ends the chase.
        if (parameter.target == null || manager.transform.position.x < parameter.chasePoints[0].position.x || manager.transform.position.x > parameter.chasePoints[1].position.x)
        {
            manager.TransitionState(StateType.Idle);
            return;
        }
        manager.FlipTo(parameter.target);
        // Horizontal only, as in PatrolState.
        manager.transform.position = Vector2.MoveTowards(manager.transform.position,
            new Vector2(parameter.target.position.x, manager.transform.position.y),
            parameter.chaseSpeed * Time.deltaTime);
        // Ranged enemies, whose gizmo draws the attackPoint1 to attackPoint2 line, reach along it;
        // the others reach the attackArea circle around attackPoint.
        bool ranged = parameter.Enemy_Red || parameter.Enemy_Darkeye;
        if (ranged)
        {
            parameter.FarAttack = Physics2D.Linecast(parameter.attackPoint1.position, parameter.attackPoint2.position, parameter.targetLayer);
        }
        else
        {
            parameter.CloseAttack = Physics2D.OverlapCircle(parameter.attackPoint.position, parameter.attackArea, parameter.targetLayer);
        }
        if (ranged ? parameter.FarAttack : parameter.CloseAttack)
        {
            manager.TransitionState(StateType.Attack);
        }
    }

    public void OnExit()
    {
    }
}
