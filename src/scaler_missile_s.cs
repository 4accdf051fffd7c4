/*
 * Works as the shop button for missiles: each press buys one level if the shared money_s on the
 * "money" object holds at least cost, saving both the money and the "svi_missile" level, and the
 * sound setting picks a buy or refusal sound.
 */
using System;
using UnityEngine;

[Serializable]
public class scaler_missile_s : MonoBehaviour
{
    public virtual void Start()
    {
        pgs = (pgs)GetComponent("pgs");
        money_s = (money_s)GameObject.Find("money").GetComponent("money_s");
        lvl = PlayerPrefs.GetInt("svi_missile");
        sound = PlayerPrefs.GetInt("sound");
    }

    public virtual void Update()
    {
        this.pgs.ImageSettings.image1 = images[curr_image];
        // The button shows images[lvl], and lvl can reach 9, so images needs at least 10 entries.
        this.pgs.button_image = images[lvl];
        if (this.pgs.pressed)
            if (lvl < 9)
            {
                // Money equal to cost is enough: with cost 600, money 1500 drops to 900; at level
                // 9 or with too little money, nothing is bought and sound_no plays if sound is on.
                if (this.money_s.money >= cost)
                {
                    this.money_s.money = this.money_s.money - cost;
                    this.money_s.update_money();
                    lvl++;
                    PlayerPrefs.SetInt("svi_missile", lvl);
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
                "Missile attack.\nUse Right Mouse Button for activation."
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
