/*
 * Tracks three missions by text colour: enough enemy kills, reaching the rock trigger and killing
 * the boss, fed by static events subscribed in OnEnable. A mission counts as done once its text
 * takes the completed colour. When the first two are done, UIManager.finalRound moves the player
 * on, and the boss mission sets the state to WIN. The 100-gem reward is granted once, by whichever
 * of the first two missions finishes first.
 */
using TMPro;
using UnityEngine;

public class Quest : MonoBehaviour
{
    public TextMeshProUGUI mission1;
    public TextMeshProUGUI mission2;
    public TextMeshProUGUI mission3;
    public Color unCompleteMiss;
    public Color complteMiss;
    public int killCount;
    public int killMiss;
    private bool callOnce;
    public UIManager uiManager;
    private bool gotoFinal;

    void KillCount()
    {
        killCount++;
    }
    private void Awake()
    {
        uiManager = GetComponentInParent<UIManager>();
        mission1.color = unCompleteMiss;
        mission2.color = unCompleteMiss;
        mission3.color = unCompleteMiss;
    }
    private void Update()
    {
        mission1.text = "Kill " + killCount.ToString() + "/" + killMiss.ToString() + " Enemy" ;

        // Kills count up on any enemy's disable, so with killMiss 5 the mission completes once
        // five enemies are disabled.
        if (killCount >= killMiss)
        {
            CompleteMiss1();
        }
      
        // The colour comparison serves as the completion flag, and gotoFinal stops the level
        // change from repeating every frame.
        if(mission1.color == complteMiss && mission2.color == complteMiss && !gotoFinal)
        {
            uiManager.finalRound();
            gotoFinal = true;
        }

        if (!callOnce)
        {
            if(mission2.color == complteMiss)
            {
                GetReward();
                callOnce = true;
            }
        }
        Debug.Log(callOnce);

    }
    private void CompleteMiss1()
    {
        mission1.color = complteMiss;
        if (!callOnce)
        {
            GetReward();
            callOnce = true;
        }
    }
    private void CompleteMiss2()
    {
        mission2.color = complteMiss;
    }
    private void CompleteMiss3()
    {
        mission3.color = complteMiss;
        GameManager.instance.State = GameManager.Game_State.WIN;
    }
    private void GetReward()
    {
        GameManager.instance.Gem += 100;
    }
    private void OnEnable()
    {
        EnemyController.onEnemyDead += KillCount;
        RockTrigger.rockTrigger += CompleteMiss2;
        Boss.onBossDeath += CompleteMiss3;

    }
    private void OnDisable()
    {
        EnemyController.onEnemyDead -= KillCount;
        RockTrigger.rockTrigger -= CompleteMiss2;
        Boss.onBossDeath -= CompleteMiss3;
    }
}
