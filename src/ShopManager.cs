/*
 * Runs the shop, which spends GameManager's money and gems: one health for 50 money up to the
 * maximum, one extra heart for 100 gems, and one point of arrow damage for the current tier of
 * Cost. The labels are refreshed every frame from GameManager.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour
{
    public TextMeshProUGUI healthText;
    public TextMeshProUGUI damageText;
    public TextMeshProUGUI heartText;
    public Text healthCost;
    public Text damageCostText;
    public Text heartCostText;
    public int[] Cost;
    public int index;

    private void Update()
    {
        UpdateShop();
    }
    public void SetActiveSelf()
    {
        gameObject.SetActive(!gameObject.activeSelf);
    }
    public void UpdateShop()
    {
        healthText.text = GameManager.instance.playerHealth.ToString();
        damageText.text = GameManager.instance.arrowDamage.ToString();
        heartText.text = GameManager.instance.maxHealth.ToString();
        healthCost.text = "50";
        // This reads Cost[index], so Cost must not be empty.
        damageCostText.text = Cost[index].ToString();
        heartCostText.text = "100";
    }
    public void OnBuyHealth(int cost = 50)
    {
        if(GameManager.instance.Money >= cost)
        {
            if(GameManager.instance.playerHealth >= GameManager.instance.maxHealth)
            {
                return;
            }
            GameManager.instance.Money -= cost;
            GameManager.instance.playerHealth += 1;
        }
        else
        {
            Debug.Log("can't purchase");
        }
    }
    public void OnBuyHearts(int cost = 100 )
    {
        if(GameManager.instance.Gem >= cost)
        {
            // The check runs before the increase, so max health can reach 11.
            if(GameManager.instance.maxHealth <= 10)
            {
                GameManager.instance.Gem -= cost;
                GameManager.instance.maxHealth += 1;
                GameManager.instance.playerHealth += 1;
            }
        }
        else
        {
            Debug.Log("Do nothing");
        }
    }
    public void OnBuyDamage()
    {

        if(GameManager.instance.Money >= Cost[index])
        {
            GameManager.instance.Money -= Cost[index];
            GameManager.instance.arrowDamage++;
        }
        else 
        {
            Debug.Log("can't");
            return;
        }
        // The index moves up after each purchase until it reaches an entry at least equal to the
        // last price, then stays there; e.g. Cost {10, 20, 30} charges 10, then 20, then 30 every
        // time.
        if(Cost[index] >= Cost[Cost.Length-1])
        {
            Cost[index] = Cost[Cost.Length - 1];
            index--;
        }
        index++;
    }
}
