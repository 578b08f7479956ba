/*
 * Drives a modal message window: ShowText saves a numeric type, sets a global open flag and fills
 * the labels in Japanese when GlobalParam.langage is 0, otherwise in English. Button clears that
 * flag and acts on the saved type, so ShowText must run first. Type 0 keeps the existing text, and
 * its press starts an ad and a delayed gold reward instead of closing the window.
 */
using System;
using UnityEngine;

public class ArratWindow : MonoBehaviour
{

    public UILabel text;
    public UILabel buttonText;
    public GameObject backSprite;
    public SoundController soundController;
    /// <summary>
    /// ShowText sets this and Button reads it to choose the press action; it is 0 until ShowText
    /// runs.
    /// </summary>
    private int type;
    public GameObject adMob;
    public SocialController socialContrroler;
    public GameObject adButton;
    public GameObject titterButton;
    /// <summary>
    /// Set on the first type-0 press, so the reward and ad fire once per component instance.
    /// </summary>
    private bool goldGetFlg;
    
    public void ShowText(int num){
        GlobalParam.arratWindowOopenFlg = true;
        type = num;
        switch(num){
            case 0:
                break;
            case 1:
                if (GlobalParam.langage == 0){
                    text.text = "今、Twitterでつぶやくと\n5000Gがもらえます！\n\nTwitterで\nつぶやきますか？";
                    buttonText.text = "つぶやく";
                }
                else{
                    text.text = "Tweet on Twitter and earn 5000G!\n\nDo you want to tweet?";
                    buttonText.text = "tweet";
                }
                break;
            case 2:
                soundController.SoundPlay(3);
                if (GlobalParam.langage == 0){
                    text.text = "勲章が足りません";
                    buttonText.text = "OK";
                }
                else{
                    text.text = "You do not have enough medals.";
                    buttonText.text = "OK";
                }
                break;
            case 3:
                soundController.SoundPlay(3);
                if (GlobalParam.langage == 0){
                    text.text = "転生はエリア50をクリアするとできるようになります";
                    buttonText.text = "OK";
                }
                else{
                    text.text = "The prestige system is available after completing Area 50.";
                    buttonText.text = "OK";
                }
                break;
            // Only the message changes here, so the button keeps whatever label an earlier call
            // set.
            case 4:
                if (GlobalParam.langage == 0){
                    text.text = "動画を読み込めませんでした。通信状態の良い場所で再度お試しください";
                }
                else{
                    text.text = "Unable to load video. Please try again from a location with good reception.";
                }
                break;
        }
    }

    public void Button(){
        GlobalParam.arratWindowOopenFlg = false;
        switch(type){
            case 0:
                if(goldGetFlg==false){
                    // Invoke looks up GetGold by name on this component and runs it after one
                    // second.
                    Invoke("GetGold", 1.0f);
                    adMob.SendMessage("ShowInterStatiolBanner");
                    adButton.SetActive(false);
                    goldGetFlg = true;
                    DateTime dt = DateTime.Now;
                    // Saved in the local culture's default DateTime format, so any reader must
                    // parse it the same way.
                    PlayerPrefs.SetString("AdButtonTime", dt.ToString());
                    adButton.SetActive(false);;
                }
                break;
            case 2:
                this.gameObject.SetActive(false);
                // The medal-shortage case also clears a second global window flag, which the other
                // cases leave set.
                GlobalParam.WindowOpenFlg3 = false;
                break;
            default:
                this.gameObject.SetActive(false);
                break;
        }
    }
}
