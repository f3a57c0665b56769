/// <summary>
/// Keys for FSM.TransitionState, one per enemy state such as Hit, Chase or Death.
/// </summary>
public enum StateType
{
    Idle, Patrol, Chase, React, Attack, Hit, Death
}
