using UnityEngine;

/// <summary>
/// The skills themselves (Throw_attack, DarkThunder_Attack, TrunAttack) are events of the attack
/// clip, fired by the engine.
/// </summary>
public class AttackState : IState
{
    private FSM manager;
    private Parameter parameter;
    public AttackState(FSM manager)
    {
        this.manager = manager;
        parameter = manager.parameter;
    }
    public void OnEnter()
    {
        parameter.animator.Play("attack");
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
