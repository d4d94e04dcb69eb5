/*
 * Lets arrows damage any component that implements Damage, such as enemies.
 */
using UnityEngine;

public interface Idamageable
{
    void Damage(int damage);
}
