/*
 * Holds the saved money as a float, shows it each frame as a dollar string with thousands commas,
 * and writes it back when update_money is called; the shop scaler scripts subtract from money and
 * then call update_money.
 */
using System;
using UnityEngine;

[Serializable]
public class money_s : MonoBehaviour
{
    public virtual void Start()
    {
        pgs = (pgs)GetComponent("pgs");
        money = PlayerPrefs.GetFloat("svi_money");
    }

    public virtual void Update()
    {
        pgs.TextSettings.one_string = convert_to_money((int)money);
    }

    public virtual string convert_to_money(int value)
    {
        // Digits are copied right to left with a comma after every third unless that digit is the
        // leftmost, then the string is reversed: 1234567 builds "765,432,1" and returns
        // "$1,234,567", while 123456 gives "$123,456" with no leading comma.
        string value2 = value.ToString();
        string result = string.Empty;
        string result2 = string.Empty;
        int group_digits = 0;
        i = 0;
        while (i < value2.Length)
        {
            result = result + value2.Substring(value2.Length - 1 - i, 1);
            group_digits++;
            if (group_digits == 3)
            {
                group_digits = 0;
                if (value2.Length > 3 && value2.Length - 1 != i)
                    result = result + ",";
            }
            i++;
        }
        i = 0;
        while (i < result.Length)
        {
            result2 = result2 + result.Substring(result.Length - 1 - i, 1);
            i++;
        }
        result2 = "$" + result2;
        return result2;
    }

    public virtual void update_money()
    {
        PlayerPrefs.SetFloat("svi_money", money);
    }

    private pgs pgs;

    private int i = 0;

    public float money = 0;
}
