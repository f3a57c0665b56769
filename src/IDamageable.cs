/// <summary>
/// Anything that takes damage through GetHit, such as PlayerHealth, which subtracts it from health.
/// </summary>
public interface IDamageable
{
    void GetHit(float damage);
}
