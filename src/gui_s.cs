/*
 * Flashes a full-screen damage texture whenever the player's hp changes, then lets it fade out
 * over the following fixed steps.
 */
using System;
using UnityEngine;

[Serializable]
public class gui_s : MonoBehaviour
{
    public gui_s()
    {
        // Overrides the field's 0, so a player who starts at 100 hp gets no flash on the first
        // step.
        pre_hp = 100;
    }

    public virtual void Start()
    {
        gg_s = (gg_s)(GameObject
            .Find("gg")
            .GetComponent("gg_s"));
    }

    public virtual void FixedUpdate()
    {
        // Any change, up or down, restarts the flash at alpha 0.5, which then drops 0.01 per fixed
        // step and is gone after about 50 steps.
        if (pre_hp != this.gg_s.hp)
        {
            alpha_screen = 0.5f;
            pre_hp = gg_s.hp;
        }
        if (alpha_screen > 0)
            alpha_screen -= 0.01f;
    }

    public virtual void OnGUI()
    {
        if (alpha_screen > 0)
        {
            GUI.color = new Color(1, 1, 1, alpha_screen);
            GUI.DrawTexture(
                new Rect(0, 0, Screen.width, Screen.height),
                damage_screen
            );
        }
    }

    private float alpha_screen = 0;

    public Texture2D damage_screen;

    private gg_s gg_s;

    private float pre_hp = 0;
}
