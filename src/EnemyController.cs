/*
 * Drives one enemy: it chases the player within rangeChase, feeds direction values to its Animator
 * and takes damage through Idamageable. A hit lowers hitPoint, shows a floating number when a
 * prefab is set and updates the EnemyHealth bar; at zero or below, the Animator's Dead flag is
 * set. Dead only disables the object, and disabling raises onEnemyDead for listeners such as
 * Quest's kill count.
 */
using UnityEngine;
using System;
using TMPro;

public class EnemyController : MonoBehaviour, Idamageable
{
    private Animator anim;
    public float speed = 2f;
    public float rangeChase = 10f;
    private Transform target;
    private Rigidbody2D rb;

    [SerializeField]
    private int hitPoint;
    [SerializeField]
    private int MaxHitPoint = 20;
    public GameObject floatingTextPref;
    public EnemyHealth enemyHealth;

    public static event System.Action onEnemyDead;

    protected int HitPoint
    {
        get { return hitPoint; }
        set 
        { 
            hitPoint = value;
            if(hitPoint >= MaxHitPoint)
            {
                hitPoint = MaxHitPoint;
            }
        }
    }
    void Start()
    {
        target = GameManager.instance.Player;
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();

        // The HitPoint setter caps 1000 at MaxHitPoint, so an enemy starts at full health, 20 by
        // default.
        HitPoint = 1000;
        enemyHealth.SetHealth(HitPoint, MaxHitPoint);
    }

    void Update()
    {
        if(Vector2.Distance(transform.position, target.position) < rangeChase)
        {
            anim.SetBool("Moving", true);
            anim.SetFloat("PosX", target.position.x - transform.position.x);
            anim.SetFloat("PosY", target.position.y - transform.position.y);

            // Within 0.5 units the enemy stops moving toward the player and its velocity is set to
            // zero.
            if(Vector2.Distance(target.position, transform.position) > 0.5f)
            {
                transform.position = Vector2.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
            }
            else
            {
                rb.velocity = Vector2.zero;
            }
            // The 0.1 dead zone keeps the last facing when the enemy is nearly aligned with the
            // player; the y check runs after the x check, so a diagonal offset ends facing up or
            // down.
            if (target.position.x - transform.position.x > 0.1f)
            {
                anim.SetFloat("lastX", 1);
                anim.SetFloat("lastY", 0);
            }
            else if(target.position.x - transform.position.x < -0.1f)
            {
                anim.SetFloat("lastX", -1);
                anim.SetFloat("lastY", 0);
            }

            if (target.position.y - transform.position.y > 0.1f)
            {
                anim.SetFloat("lastY", 1);
                anim.SetFloat("lastX", 0);
            }
            else if(target.position.y - transform.position.y < -0.1f)
            {
                anim.SetFloat("lastY", -1);
                anim.SetFloat("lastX", 0);
            }
        }
        else
        {
            anim.SetBool("Moving", false);
        }
    }
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.CompareTag("Player"))
        {
            
        }
    }
    public void TakeHit(int damage)
    {
        // This writes the field directly and bypasses the setter's cap; the bar then shows the
        // reduced value, e.g. 20 minus 5 gives 15 of 20.
        hitPoint -= damage;
        if(floatingTextPref != null)
        {
            ShowText(damage);
        }
        enemyHealth.SetHealth(HitPoint, MaxHitPoint);
        if(hitPoint <= 0)
        {
            anim.SetBool("Dead", true);
        }
    }
    void ShowText(int amount)
    {
        GameObject tmp = Instantiate(floatingTextPref, transform.position, Quaternion.identity, transform);
        tmp.GetComponent<TextMeshPro>().text = amount.ToString();
    }
    public void Damage(int damage)
    {
        TakeHit(damage);
    }
    private void Dead()
    {
        gameObject.SetActive(false);
    }
    private void OnDisable()
    {
        onEnemyDead?.Invoke();
    }
}
