using UnityEngine;

/// <summary>
/// The player's side of IDamageable, through which hazards such as Pixel_Laser hurt a Player-tagged
/// collider.
/// </summary>
public class PlayerHealth : MonoBehaviour, IDamageable
{
    public float health = 1;
    public void GetHit(float damage)
    {
        health -= damage;
    }
}
