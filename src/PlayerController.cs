/*
 * Reads movement input into move each frame, turns the fire point and the Animator facing toward
 * the last pressed direction, and shoots pooled arrows on Space with a cooldown. FixedUpdate moves
 * the body while canMove holds. Touching an enemy costs one health, knocks the player back with an
 * impulse and blocks movement for 0.2 seconds; at zero health onPlayerDeath fires, which UIManager
 * handles as game over.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    Rigidbody2D rb;
    public float speed = 5;
    public float coolDown = 1f;
    public float arrowForce = 20;
    private Animator anim;
    private Vector2 move;
    public float lastShot;
   

    public Transform firepoint;
    public Transform arrows;
    public GameObject arrowPref;
    public Transform startingPos;
  
    public float knockbackForce = 10f;
    public bool canMove = true;

    public static event System.Action onPlayerDeath;

    void Start()
    {
       
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        canMove = true;
    }

    // Update is called once per frame
    void Update()
    {
        move.x = Input.GetAxisRaw("Horizontal");
        move.y = Input.GetAxisRaw("Vertical");

        Vector2 moveDir = new Vector2(move.x, move.y);
        if(moveDir.magnitude > 1)
        {
            moveDir.Normalize();
        }
        if(move.x != 0 || move.y != 0)
        {
            
            // This runs every frame the player moves; a Walk entry with hasCooldown keeps the clip
            // from restarting before it ends.
            GameObject.FindObjectOfType<AudioManager>().PlaySFXMusic("Walk");
        }
        
        anim.SetFloat("PosX", move.x);
        anim.SetFloat("PosY", move.y);
        anim.SetFloat("Speed", move.sqrMagnitude);

        // Later checks win: holding right and up ends at 0 degrees, aiming up, and down likewise
        // overrides left or right.
        if(move.x > 0)
        {
            firepoint.localRotation = Quaternion.Euler(0, 0, -90);
        }
        if(move.x < 0)
        {
            firepoint.localRotation = Quaternion.Euler(0, 0, 90);
        }
        if(move.y > 0)
        {
            firepoint.localRotation = Quaternion.Euler(0, 0, 0);
        }
        if(move.y < 0)
        {
            firepoint.localRotation = Quaternion.Euler(0, 0, 180);
        }
        // Only whole axis values, as GetAxisRaw gives for keys, update the idle facing, so the
        // facing stays when input is released.
        if (move.x == 1 || move.x == -1)
        {
            anim.SetFloat("lastX", move.x);
            anim.SetFloat("lastY", 0);
        }
        if (move.y == 1 || move.y == -1)
        {
            anim.SetFloat("lastY", move.y);
            anim.SetFloat("lastX", 0);
        }
        Shoot();
    }
    void FixedUpdate()
    {
        if (canMove)
        {
            // Clamped to length 1 as moveDir is, so diagonal movement is no faster.
            rb.MovePosition(rb.position + Vector2.ClampMagnitude(move, 1) * speed * Time.deltaTime);
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.CompareTag("Enemy"))
        {
            GameManager.instance.playerHealth--;
            canMove = false;
            // Direction runs from the enemy to the player, scaled to knockbackForce, which is 10
            // by default.
            Vector2 knockBack = (transform.position - collision.collider.transform.position).normalized * knockbackForce;
            rb.AddForce(knockBack, ForceMode2D.Impulse);
            // KnockCo waits 0.2 s, then restores movement and clears leftover velocity.
            StartCoroutine(KnockCo(0.2f));
            if(GameManager.instance.playerHealth <= 0)
            {
                Death();
            }
        }
    }
    void Death()
    {
        onPlayerDeath?.Invoke();
    }
    private IEnumerator KnockCo(float knockTime)
    {
        if(rb != null)
        {
            yield return new WaitForSeconds(knockTime);
            canMove = true;
            rb.velocity= Vector2.zero;
        }
    }
   
    void Shoot()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // With a 1 s cooldown, a press 0.6 s after the last shot is ignored and does not reset
            // the timer.
            if(Time.time - lastShot < coolDown)
            {
                return;
            }
            lastShot = Time.time;
            
            anim.SetBool("isShooting", true);

            GameObject tmp = ObjectPool.instance.GetPoolObj(ObjType.Arrow);
            if( tmp != null)
            {
                tmp.transform.position = arrows.position;
                tmp.transform.rotation = arrows.rotation;
                tmp.SetActive(true);
                // Force is applied along arrows.up after activation, with arrowForce 20 by
                // default.
                tmp.GetComponent<Rigidbody2D>().AddForce(arrows.up * arrowForce, ForceMode2D.Impulse);
            }

        }
        else if(Input.GetKeyUp(KeyCode.Space))
        {
            anim.SetBool("isShooting", false);
        }
    }
}
