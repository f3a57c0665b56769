using UnityEngine;

public class DeathState : IState
{
    private FSM manager;
    private Parameter parameter;
    public DeathState(FSM manager)
    {
        this.manager = manager;
        parameter = manager.parameter;
    }
    public void OnEnter()
    {
        parameter.animator.Play("dead");
        // The boss's death lets the level door open.
        CheckPoint.instance.BoosDead = true;
    }

    public void OnUpdate()
    {
        // Destroying runs FSM.OnDestroy, which explodes the enemy when isexplosion is set.
        if (parameter.animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.95f)
        {
            Object.Destroy(manager.gameObject);
        }
    }

    public void OnExit()
    {
    }
}
