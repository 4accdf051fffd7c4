/*
 * Works as the shop button for repairs: each press buys one level if the shared money_s on the
 * "money" object holds at least cost, saving both the money and the "svi_repair" level that
 * gui_repair_s displays, and the sound setting picks a buy or refusal sound.
 */
using System;
using UnityEngine;

[Serializable]
public class scaler_repair_s : MonoBehaviour
{
    public virtual void Start()
    {
        pgs = (pgs)GetComponent("pgs");
        money_s = (money_s)GameObject.Find("money").GetComponent("money_s");
        lvl = PlayerPrefs.GetInt("svi_repair");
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
                // Money equal to cost is enough: with cost 200, money 900 drops to 700; at level 3
                // or with too little money, nothing is bought and sound_no plays if sound is on.
                if (this.money_s.money >= cost)
                {
                    this.money_s.money = this.money_s.money - cost;
                    this.money_s.update_money();
                    lvl++;
                    PlayerPrefs.SetInt("svi_repair", lvl);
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
                "Full repair.\nUse 'KEY 3' for activation."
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
