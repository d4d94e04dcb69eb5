/*
 * Redraws the heart row each frame: the first playerHealth hearts are full, the rest are empty,
 * and only the first maxHealth hearts are shown.
 */
using UnityEngine.UI;
using UnityEngine;

public class Health : MonoBehaviour
{
    public Image[] hearts;
    public Sprite fullHeart;
    public Sprite emtyHearts;

    void Update()
    {
        // This clamps the stored health itself, not just what is drawn: 7 with a maximum of 5
        // becomes 5.
        if(GameManager.instance.playerHealth > GameManager.instance.maxHealth)
        {
            GameManager.instance.playerHealth = GameManager.instance.maxHealth;
        }

        for(int i = 0; i < hearts.Length; i++)
        {
            if(i < GameManager.instance.playerHealth)
            {
                hearts[i].sprite = fullHeart;
            }
            else
            {
                hearts[i].sprite = emtyHearts;
            }

            if(i < GameManager.instance.maxHealth)
            {
                hearts[i].enabled = true;
            }
            else
            {
                hearts[i].enabled = false;
            }
        }
    }
}
