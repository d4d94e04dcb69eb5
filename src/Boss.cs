/*
 * Raises onBossDeath whenever a boss object is disabled.
 */
using System;
using UnityEngine;

public class Boss : EnemyController
{
    public static event System.Action onBossDeath;

    private void OnDisable()
    {
        onBossDeath?.Invoke();
    }
}
