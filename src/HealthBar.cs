/*
 * Shows one side's health as a fill bar with a percentage and ends the round when it falls below
 * zero. Enemy projectiles entering its trigger subtract health, Player1 adds to and drains Hitheal
 * directly, and Ratio, run every frame, caps the value, redraws the bar and calls GameOver for the
 * other side.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour
{
    public enum ChangePlayer
    {
        Player1, player2,
    }
   public ChangePlayer Player;
    public Image Bar;
    public Text Tex_Bar;
    public float maxHealth= 150;
    public GameObject EffectExplosion;
    public GameObject EffectElectric;
    /// <summary>
    /// Current health, capped at 150 each frame: a +30 upgrade at 140 is cut back to 150.
    /// </summary>
    public float Hitheal = 150;
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        Ratio();
    }
   public void Ratio()
    {
       
       

        if (Player == ChangePlayer.Player1)
        {
            if (Hitheal > 150)
            {
                Hitheal = 150;
            }
            // Example: Hitheal 105 of 150 gives 0.7, a fill of 0.7 and the text 70%.
            float ratio = Hitheal / maxHealth;
            Bar.fillAmount = ratio;
            Tex_Bar.text = (ratio * 100).ToString("0") + "%";
            // Only strictly negative health ends the round; exactly 0 keeps playing. Health is
            // reset to 0 so the next frame does not call SelectWinner again.
            if (Hitheal < 0)
            {
                GameOver.Self_.SelectWinner("player2");
                Hitheal = 0;
                    }
        }
       // Same steps for player2; dropping below zero here makes player1 the winner.
       if (Player == ChangePlayer.player2)
        {
            if (Hitheal > 150)
            {
                Hitheal = 150;
            }
            float ratio = Hitheal / maxHealth;
            Bar.fillAmount = ratio;
            Tex_Bar.text = (ratio * 100).ToString("0") + "%";
            if (Hitheal < 0)
            {
                GameOver.Self_.SelectWinner("player1");
                Hitheal = 0;
                    
            }
        }
    }

    /// <summary>
    /// Only the opposing side's projectiles count: a rocket costs 15 and an electric bomb 30, so
    /// 150 health survives ten rockets and the eleventh, at -15, ends the round. Each hit spawns
    /// its effect and destroys the projectile.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (Player == ChangePlayer.Player1)
        {
            if (other.transform.tag == "rocketp2")
            {
                Hitheal-=15;
                Instantiate(EffectExplosion,other.transform.position,Quaternion.identity);
                Destroy(other.gameObject);
            }
            if (other.transform.tag == "bombelec2")
            {
                Hitheal-=30;
                Instantiate(EffectElectric,other.transform.position, Quaternion.identity);
                Destroy(other.gameObject);
            }
        }

        if (Player == ChangePlayer.player2)
        {
            if (other.transform.tag == "rocketp1")
            {
                Hitheal-=15;
                Instantiate(EffectExplosion, other.transform.position, Quaternion.identity);
                Destroy(other.gameObject);
            }
            if (other.transform.tag == "bombelec1")
            {
                Hitheal-=30;
                Instantiate(EffectElectric, other.transform.position, Quaternion.identity);
                Destroy(other.gameObject);
            }
        }

    }
}
