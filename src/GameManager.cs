/*
 * Scene-wide singleton holding the shared game values: the player transform, money, gems, health,
 * arrow damage, level spawners and the current Game_State. Other scripts read and write these
 * fields directly; UIManager and Quest change State, and RockTrigger and UIManager react to it.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;
    [SerializeField] private Transform player;
    public int Money;
    public int Gem;
    public int playerHealth;
    public int maxHealth;
    public GameObject eneymySpawnlv1;
    public GameObject eneymySpawnlv2;
    public Game_State State;
    

    public Transform Player { get => player; }

    /// <summary>
    /// Set to 5 by the first Arrow.Awake; the shop raises it.
    /// </summary>
    public int arrowDamage { get; set; }
    void Update()
    {
        // Every state case is empty, so Update only logs the state each frame.
        switch (State)
        {
            case Game_State.START:
                break;
            case Game_State.WIN:
                break;
            case Game_State.LOSE:
                break;
            case Game_State.CHANGELV:
                break;
            case Game_State.PLAY:
                break;
        }
        Debug.Log(State);
    }
   
    void Awake()
    {
        if(instance != null)
        {
            Destroy(this);
        }
        else
        {
            instance = this;
        }
    }
    public enum Game_State
    {
        START,
        WIN,
        LOSE,
        CHANGELV,
        PLAY,
    }
}
