/*
 * Marks the stage in PlayerPrefs, sets GameOption.addOnType from buyn, and records that a purchase
 * happened.
 */
using UnityEngine;
using System;

public partial class SelectMenu : MonoBehaviour
{
    public void BuyItem(String n)
    {
        buyp = false;
        PlayerPrefs.SetInt("ad" + n.ToString() + "_stage", 1);
        GameOption.addOnType = buyn;
        PlayerPrefs.SetString("buyed", "ok");
    }
}
