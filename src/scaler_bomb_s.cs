/*
 * Works as the shop button for bombs: each press buys one level if the shared money_s on the
 * "money" object holds at least cost, saving both the money and the "svi_bomb" level, and the
 * sound setting picks a buy or refusal sound.
 */
using System;
using UnityEngine;

[Serializable]
public class scaler_bomb_s : MonoBehaviour
{
    public virtual void Start()
    {
        pgs = (pgs)GetComponent("pgs");
        money_s = (money_s)GameObject.Find("money").GetComponent("money_s");
        lvl = PlayerPrefs.GetInt("svi_bomb");
        sound = PlayerPrefs.GetInt("sound");
    }

    public virtual void Update()
    {
        this.pgs.ImageSettings.image1 = images[curr_image];
        // The button shows images[lvl], and lvl can reach 3, so images needs at least 4 entries.
        this.pgs.button_image = images[lvl];
        if (this.pgs.pressed)
            if (lvl < 3)
            {
                // Money equal to cost is enough: with cost 400, money 400 drops to 0; at level 3
                // or with too little money, nothing is bought and sound_no plays if sound is on.
                if (this.money_s.money >= cost)
                {
                    money_s.money = money_s.money - cost;
                    money_s.update_money();
                    lvl++;
                    PlayerPrefs.SetInt("svi_bomb", lvl);
                    if (sound == 1)
                        Instantiate(
                            sound_buy,
                            transform.position,
                            Quaternion.identity
                        );
                }
                else if (sound == 1)
                    Instantiate(sound_no, transform.position, Quaternion.identity);
            }
            else if (sound == 1)
                Instantiate(sound_no, transform.position, Quaternion.identity);
        // Sent every frame while the pgs scale is above 1, which keeps info_text showing this
        // description.
        if (this.pgs.scale > 1)
            GameObject.Find("info_text").SendMessage(
                "set_text",
                "Powerfull attack on your enemies.\nUse 'KEY 2' for activation."
            );
    }

    public Texture2D[] images;

    private pgs pgs;

    public int curr_image = 0;

    public int cost = 0;

    private int lvl = 0;

    private money_s money_s;

    public GameObject sound_buy;

    private int sound = 0;

    public GameObject sound_no;
}
