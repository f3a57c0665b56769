// Replacement for the 2D destruction asset's ExplosionForce: FSM holds one and calls nothing on it.
using UnityEngine;

public class ExplosionForce : MonoBehaviour
{
}
