/*
 * Adds a random 1 to 19 to GameManager.Money when the player touches the coin, then returns it to
 * the pool.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{
    private int coinAmount;
    public GameObject floatingTextPref;

    private void Awake()
    {
        // The value is rolled once per instance, so a recycled coin keeps its value.
        coinAmount = Random.Range(1, 20);
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            GameManager.instance.Money += coinAmount;
            AudioManager.instance.PlaySFXMusic("PickupCoin");
            ObjectPool.instance.CoolObj(this.gameObject, ObjType.Coin);
        }
    }
}
