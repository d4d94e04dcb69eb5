/*
 * Shows a prompt while the player stands in the trigger and raises rockTrigger on entry; the
 * prompt is hidden on exit and on every frame while the state is CHANGELV.
 */
using UnityEngine;

public class RockTrigger : MonoBehaviour
{
    public static event System.Action rockTrigger;
    public GameObject showMessage;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            rockTrigger?.Invoke();
            showMessage.gameObject.SetActive(true);
        }
    }
    private void Update()
    {
        if(GameManager.instance.State == GameManager.Game_State.CHANGELV)
        {
            showMessage.gameObject.SetActive(false);
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            showMessage.gameObject.SetActive(false);
        }
    }
}
