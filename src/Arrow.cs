/*
 * Deals GameManager.arrowDamage to an Enemy-tagged Idamageable it hits and returns itself to
 * ObjectPool on that hit, on any collision with a non-Enemy collider, or once it is more than 10
 * units from the player.
 */
using UnityEngine;

public class Arrow : MonoBehaviour
{
    Rigidbody2D rb;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    private void Awake()
    {
        // The first arrow sets the starting damage; arrows made later, when the pool runs dry,
        // keep the damage bought in the shop.
        if (GameManager.instance.arrowDamage == 0)
        {
            GameManager.instance.arrowDamage = 5;
        }
    }

    void Update()
    {
        // This check runs every frame, so a missed arrow goes back to the pool as soon as it
        // leaves the 10-unit range.
        SelfInActive();  
    }
    public void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.collider.CompareTag("Enemy"))
        {
            Idamageable hit = collision.collider.GetComponent<Idamageable>();
            if (hit != null)
            {
                hit.Damage(GameManager.instance.arrowDamage);
                AudioManager.instance.PlaySFXMusic("Impact");
                ObjectPool.instance.CoolObj(gameObject, ObjType.Arrow);
            }
        }
        else
        {
            ObjectPool.instance.CoolObj(gameObject, ObjType.Arrow);
        }
    }
    void SelfInActive()
    {
        Transform target = GameManager.instance.Player;
        // Distance is measured from the player's current position, not from where the arrow was
        // fired, so an arrow is also recalled when the player runs away from it.
        if (Vector2.Distance(gameObject.transform.position, target.position) > 10)
        {
            ObjectPool.instance.CoolObj(this.gameObject, ObjType.Arrow);
        }
    }
}
