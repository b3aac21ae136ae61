/*
 * Loads the saved money and five upgrade levels from PlayerPrefs, shows each upgrade's price and
 * lets the player buy any upgrade they can afford. The Start button loads the "table" scene. Each
 * purchase handler charges the price for the current level, raises the level, saves both values
 * and then calls WhatToBuy. WhatToBuy recomputes every price and enables and tints each button by
 * whether Money covers it. The price formulas appear in both places, so a change to one must be
 * copied to the other or the shown price will differ from the charge.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class shopManager : MonoBehaviour {
    /// <summary>
    /// Tint for buttons the player cannot afford; affordable buttons are set back to white.
    /// </summary>
    private static Color UnavailableBackground = new Color(0.537f, 0.259f, 0.322f, 1.000f);
    
    /// <summary>
    /// These mirror the PlayerPrefs keys of the same names and are written back right after each
    /// change. HDD, GPU and RAM rise by 1 per purchase, CPU by 3 and BOARD by 10.
    /// </summary>
    private int Money, HDDStat, GPUStat, RAMStat, CPUStat, BOARDStat;
    
    private void Awake() {
        // GetInt returns 0 for a missing key, so a first run starts with no money and every level
        // at 0.
        Money = PlayerPrefs.GetInt("Money");
        
        HDDStat = PlayerPrefs.GetInt("HDDStat");
        GPUStat = PlayerPrefs.GetInt("GPUStat");
        RAMStat = PlayerPrefs.GetInt("RAMStat");
        CPUStat = PlayerPrefs.GetInt("CPUStat");
        BOARDStat = PlayerPrefs.GetInt("BOARDStat");

        // Each GameObject.Find needs a scene object with exactly this name, or the chained
        // GetComponent call fails.
        GameObject.Find("HDDButton").GetComponent<Button>().onClick.AddListener(HDDOnClick);
        GameObject.Find("GPUButton").GetComponent<Button>().onClick.AddListener(GPUOnClick);
        GameObject.Find("RAMButton").GetComponent<Button>().onClick.AddListener(RAMOnClick);
        GameObject.Find("CPUButton").GetComponent<Button>().onClick.AddListener(CPUOnClick);
        GameObject.Find("BOARDButton").GetComponent<Button>().onClick.AddListener(BOARDOnClick);

        GameObject.Find("HDDImage").GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("HDD/iconsprite");
        GameObject.Find("GPUImage").GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("GPU/iconsprite");
        GameObject.Find("RAMImage").GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("RAM/iconsprite");
        GameObject.Find("CPUImage").GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("CPU/iconsprite");
        GameObject.Find("BOARDImage").GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("BOARD/iconsprite");

        // Runs after the stats are loaded because every price is computed from them.
        WhatToBuy();

        GameObject.Find("MoneyField").GetComponent<Text>().text = "" + Money;

       GameObject.Find("StartButton").GetComponent<Button>().onClick.AddListener(StartGame);
    }

    public void HDDOnClick() {
        // The price uses the level before the increment: level 0 costs 50+50*1=100, level 1 costs
        // 150 and level 2 costs 250.
        Money -= (int)(50 + 50 * Math.Pow(2, HDDStat));
        PlayerPrefs.SetInt("Money", Money);
        HDDStat += 1;
        PlayerPrefs.SetInt("HDDStat", HDDStat);
        GameObject.Find("MoneyField").GetComponent<Text>().text = "" + Money;
        WhatToBuy();
    }
    public void GPUOnClick() {
        Money -= (int)(50 + 50 * Math.Pow(2, GPUStat));
        PlayerPrefs.SetInt("Money", Money);
        GPUStat += 1;
        PlayerPrefs.SetInt("GPUStat", GPUStat);
        GameObject.Find("MoneyField").GetComponent<Text>().text = "" + Money;
        WhatToBuy();
    }
    public void RAMOnClick() {
        Money -= (int)(50 + 50 * Math.Pow(2, RAMStat));
        PlayerPrefs.SetInt("Money", Money);
        RAMStat += 1;
        PlayerPrefs.SetInt("RAMStat", RAMStat);
        GameObject.Find("MoneyField").GetComponent<Text>().text = "" + Money;
        WhatToBuy();
    }
    public void CPUOnClick() {
        // The first CPU purchase has a flat price, because the formula at level 0 would give 500
        // rather than 300.
        if(CPUStat == 0) {
            Money -= 300;
        } else {
            // CPUStat stays a multiple of 3, so CPUStat/3 counts purchases: at 3 the price is
            // 250+250*2=750, and at 6 it is 1250.
            Money -= (int)(250 + 250 * Math.Pow(2, CPUStat / 3));
        }
        PlayerPrefs.SetInt("Money", Money);
        CPUStat += 3;
        PlayerPrefs.SetInt("CPUStat", CPUStat);
        GameObject.Find("MoneyField").GetComponent<Text>().text = "" + Money;
        WhatToBuy();
    }
    public void BOARDOnClick() {
        // The first board costs a flat 750; the formula at level 0 would give 1000.
        if(BOARDStat == 0) {
            Money -= 750;
        } else {
            // BOARDStat/10 counts purchases: at 10 the price is 500+500*2=1500, and at 20 it is
            // 2500.
            Money -= (int)(500 + 500 * Math.Pow(2, BOARDStat / 10));
        }
        PlayerPrefs.SetInt("Money", Money);
        BOARDStat += 10;
        PlayerPrefs.SetInt("BOARDStat", BOARDStat);
        GameObject.Find("MoneyField").GetComponent<Text>().text = "" + Money;
        WhatToBuy();
    }
    
    /// <summary>
    /// Writes every price label, then enables each button and sets its image to white only when
    /// Money is at least that price. Otherwise it turns the Button component off and applies the
    /// unavailable tint.
    /// </summary>
    private void WhatToBuy() {
        GameObject.Find("HDDPrice").GetComponent<Text>().text = "" + (int)(50 + 50 * Math.Pow(2, HDDStat));
        GameObject.Find("GPUPrice").GetComponent<Text>().text = "" + (int)(50 + 50 * Math.Pow(2, GPUStat));
        GameObject.Find("RAMPrice").GetComponent<Text>().text = "" + (int)(50 + 50 * Math.Pow(2, RAMStat));
        if(CPUStat == 0) {
            GameObject.Find("CPUPrice").GetComponent<Text>().text = "" + 300;
        } else {
            GameObject.Find("CPUPrice").GetComponent<Text>().text = "" + (int)(250 + 250 * Math.Pow(2, CPUStat / 3));
        }
        if(BOARDStat == 0) {
            GameObject.Find("BOARDPrice").GetComponent<Text>().text = "" + 750;
        } else {
            GameObject.Find("BOARDPrice").GetComponent<Text>().text = "" + (int)(500 + 500 * Math.Pow(2, BOARDStat / 10));
        }
        
        if(Money >= (int)(50 + 50 * Math.Pow(2, HDDStat))) {
            GameObject.Find("HDDButton").GetComponent<Button>().enabled = true;
            GameObject.Find("HDDButton").GetComponent<Image>().color = Color.white;
        } else {
            GameObject.Find("HDDButton").GetComponent<Button>().enabled = false;
            GameObject.Find("HDDButton").GetComponent<Image>().color = UnavailableBackground;
        }
        
        if(Money >= (int)(50 + 50 * Math.Pow(2, GPUStat))) {
            GameObject.Find("GPUButton").GetComponent<Button>().enabled = true;
            GameObject.Find("GPUButton").GetComponent<Image>().color = Color.white;
        } else {
            GameObject.Find("GPUButton").GetComponent<Button>().enabled = false;
            GameObject.Find("GPUButton").GetComponent<Image>().color = UnavailableBackground;
        }
        
        if(Money >= (int)(50 + 50 * Math.Pow(2, RAMStat))) {
            GameObject.Find("RAMButton").GetComponent<Button>().enabled = true;
            GameObject.Find("RAMButton").GetComponent<Image>().color = Color.white;
        } else {
            GameObject.Find("RAMButton").GetComponent<Button>().enabled = false;
            GameObject.Find("RAMButton").GetComponent<Image>().color = UnavailableBackground;
        }
        
        // The CPUStat > 0 guard stops the formula's level-0 value of 500 from applying, so at
        // level 0 only the flat 300 decides.
        if((Money >= (int)(250 + 250 * Math.Pow(2, CPUStat / 3)) && CPUStat > 0)
           || (CPUStat == 0 && Money >= 300)) {
            GameObject.Find("CPUButton").GetComponent<Button>().enabled = true;
            GameObject.Find("CPUButton").GetComponent<Image>().color = Color.white;
        } else {
            GameObject.Find("CPUButton").GetComponent<Button>().enabled = false;
            GameObject.Find("CPUButton").GetComponent<Image>().color = UnavailableBackground;
        }
        
        if((Money >= (int)(500 + 500 * Math.Pow(2, BOARDStat / 10)) && BOARDStat > 0)
          || (BOARDStat == 0 && Money >= 750)) {
            GameObject.Find("BOARDButton").GetComponent<Button>().enabled = true;
            GameObject.Find("BOARDButton").GetComponent<Image>().color = Color.white;
        } else {
            GameObject.Find("BOARDButton").GetComponent<Button>().enabled = false;
            GameObject.Find("BOARDButton").GetComponent<Image>().color = UnavailableBackground;
        }
    }
    
    /// <summary>
    /// Every purchase is already saved to PlayerPrefs, so the scene switch loses nothing.
    /// </summary>
    public void StartGame() {
        SceneManager.LoadScene("table");
    }
}
