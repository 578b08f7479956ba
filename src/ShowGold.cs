/*
 * Shows gold and development points as counters that roll toward GlobalParam.haveGold and
 * haveSkillPoint instead of jumping. Start sets both shown values to the real ones. Then, each
 * frame, while the floored values differ, one step of the matching counter method moves the shown
 * value and rewrites its label. Both counters use the same stepping rules.
 */
using UnityEngine;

public class ShowGold : MonoBehaviour {

    private double shownGold;
    public UILabel getGoldLabel;

    public UILabel developPoint;
    private double shownDevelopPoint;

    // Use this for initialization
    void Start () {
        // Starting at the real values means no roll-up plays when the scene opens.
        shownGold = GlobalParam.haveGold;
        getGoldLabel.text = GlobalParam.NumChangeString(shownGold);

        shownDevelopPoint = GlobalParam.haveSkillPoint;
        developPoint.text = GlobalParam.NumChangeString(shownDevelopPoint);
    }

    // Update is called once per frame
    void Update () {
        // Values are compared floored, as the labels show them, so the counter stops once the
        // shown value is the real one and never chases a fractional remainder.
        if(System.Math.Floor(GlobalParam.haveGold) != System.Math.Floor(shownGold))
        {
            GetGoldCounter();
        }

        if(System.Math.Floor(GlobalParam.haveSkillPoint) != System.Math.Floor(shownDevelopPoint))
        {
            GetDevelopCounter();
        }
    }

    

    /// <summary>
    /// The step grows with the gap so that large changes finish in few frames. Gaps under 10 move
    /// by 1, under 100 by 10, under 1000 by 100 and under 10000 by 1000; a rise of 250 goes +100,
    /// +100, then +10 five times. Gaps between 10000 and 100000 move by 10000, and gaps above
    /// 100000 by a tenth of the gap, so 500000 adds 50000.
    /// </summary>
    private void GetGoldCounter()
    {
        double goldGap = GlobalParam.haveGold - shownGold;

        if(goldGap > 0)
        {
            if(goldGap < 10)
            {
                shownGold++;
            }
            else if (goldGap < 100)
            {
                shownGold += 10;
            }
            else if (goldGap < 1000)
            {
                shownGold += 100;
            }
            else if (goldGap < 10000)
            {
                shownGold += 1000;
            }
            else if ((goldGap * 0.1f) > 10000)
            {
                shownGold += (goldGap * 0.1f);
            }
            else
            {
                shownGold += 10000;
            }
        }
        else if(goldGap < 0)
        {
            if (goldGap > -10)
            {
                shownGold--;
            }
            else if (goldGap > - 100)
            {
                shownGold -= 10;
            }
            else if (goldGap > -1000)
            {
                shownGold -= 100;
            }
            else if (goldGap > -10000)
            {
                shownGold -= 1000;
            }
            else if ((goldGap * 0.1f) < -10000 && shownGold - (goldGap * 0.1f) > 0)
            {
                shownGold -= goldGap * -0.1f;
            }
            else if ((goldGap * 0.01f) < -10000 && shownGold - (goldGap * 0.01f) > 0)
            {
                shownGold -= goldGap * -0.01f;
            }
            else
            {
                shownGold -= 10000;
            }

                
        }

        getGoldLabel.text = GlobalParam.NumChangeString(shownGold);
    }

    /// <summary>
    /// Same stepping as GetGoldCounter, applied to the shown development points.
    /// </summary>
    private void GetDevelopCounter()
    {
        double pointGap = GlobalParam.haveSkillPoint - shownDevelopPoint;

        if (pointGap > 0)
        {
            if (pointGap < 10)
            {
                shownDevelopPoint ++;
            }
            else if (pointGap < 100)
            {
                shownDevelopPoint += 10;
            }
            else if (pointGap < 1000)
            {
                shownDevelopPoint += 100;
            }
            else if (pointGap < 10000)
            {
                shownDevelopPoint += 1000;
            }
            else if ((pointGap * 0.1f) > 10000)
            {
                shownDevelopPoint += (pointGap * 0.1f);
            }
            else
            {
                shownDevelopPoint += 10000;
            }
        }
        else if (pointGap < 0)
        {
            if (pointGap > -10)
            {
                shownDevelopPoint--;
            }
            else if (pointGap > -100)
            {
                shownDevelopPoint -= 10;
            }
            else if (pointGap > -1000)
            {
                shownDevelopPoint -= 100;
            }
            else if (pointGap > -10000)
            {
                shownDevelopPoint -= 1000;
            }
            else if ((pointGap * 0.1f) < -10000 && shownDevelopPoint - (pointGap * 0.1f) > 0)
            {
                shownDevelopPoint -= pointGap * -0.1f;
            }
            else if ((pointGap * 0.01f) < -10000 && shownDevelopPoint - (pointGap * 0.01f) > 0)
            {
                shownDevelopPoint -=  pointGap * -0.01f;
            }
            else
            {
                shownDevelopPoint -= 10000;
            }

            
        }

        developPoint.text = GlobalParam.NumChangeString(shownDevelopPoint);
    }
}
