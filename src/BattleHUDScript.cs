/*
 * Each frame it reads the referenced player's break, hitstun, invulnerability and block values and
 * writes them to UI bar images as fill amounts from 0 to 1. When the player's unique script
 * reports character ID 1, it also shows the ice meter twice: once as a continuous fill on a
 * 100-point scale and once snapped down to quarter steps.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleHUDScript : MonoBehaviour
{
    [SerializeField] private PlayerScript player;

    [SerializeField] private Image breakBar;
    [SerializeField] private Image hitstunBar;
    [SerializeField] private Image invulBar;
    [SerializeField] private Image blockBar;

    [SerializeField] private Image iceBar;
    [SerializeField] private Image iceBarTwo;
    float hitstunMax;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        breakBar.fillAmount = player.getBreak() / 255f;
        // The bar is full when hitstun equals the player's own reported maximum, so the scale
        // follows whatever getHitstunMax returns.
        hitstunBar.fillAmount = player.getHitstun() / player.getHitstunMax();
        // Dividing by 8 and multiplying by 10 makes a timer of 0.8 fill the bar; Image clamps fill
        // amounts above 1.
        invulBar.fillAmount = player.getInvincibilityTimer() / 8f * 10.0f;
        blockBar.fillAmount = player.getBlockTimer() / 3f;

        if (player.uniqueScript.characterID == 1)
        {
            iceBar.fillAmount = player.uniqueScript.iceMeter / 100f;

            if (player.uniqueScript.iceMeter >= 100f)
            {
                iceBarTwo.fillAmount = 1f;
            }
            else if(player.uniqueScript.iceMeter >= 75f)
            {
                iceBarTwo.fillAmount = 0.75f;
            }
            else if(player.uniqueScript.iceMeter >= 50f)
            {
                iceBarTwo.fillAmount = 0.5f;
            }
            else if(player.uniqueScript.iceMeter >= 25f)
            {
                iceBarTwo.fillAmount = 0.25f;
            }
            else
            {
                iceBarTwo.fillAmount = 0f;
            }
        }
    }
}
