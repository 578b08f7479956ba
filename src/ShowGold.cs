using UnityEngine;

/// <summary>
/// Rolls the shown gold and skill point labels toward the real totals, one step per frame, instead
/// of jumping straight to them.
/// </summary>
public class ShowGold : MonoBehaviour {

    private double tmpGetGold;
    public UILabel getGoldLabel;

    public UILabel developPoint;
    private double tmpDevelopPoint;

    // Use this for initialization
    void Start () {
        tmpGetGold = GlobalParam.haveGold;
        getGoldLabel.text = GlobalParam.NumChangeString(tmpGetGold);

        tmpDevelopPoint = GlobalParam.haveSkillPoint;
        developPoint.text = GlobalParam.NumChangeString(tmpDevelopPoint);
    }

    // Update is called once per frame
    void Update () {
        // Values are compared floored, as the labels show them, so the counter stops once the
        // shown value is the real one and never chases a fractional remainder.
        if(System.Math.Floor(GlobalParam.haveGold) != System.Math.Floor(tmpGetGold))
        {
            GetGoldCounter();
        }

        if(System.Math.Floor(GlobalParam.haveSkillPoint) != System.Math.Floor(tmpDevelopPoint))
        {
            GetDevelopCounter();
        }
    }

    

    private void GetGoldCounter()
    {
        // The step size follows the size of the gap: a gap of 350 moves 100 per frame, and a gap
        // of 200000 moves 10% of it (20000).
        double tmpGold = GlobalParam.haveGold - tmpGetGold;

        if(tmpGold > 0)
        {
            if(tmpGold < 10)
            {
                tmpGetGold++;
            }
            else if (tmpGold < 100)
            {
                tmpGetGold += 10;
            }
            else if (tmpGold < 1000)
            {
                tmpGetGold += 100;
            }
            else if (tmpGold < 10000)
            {
                tmpGetGold += 1000;
            }
            else if ((tmpGold * 0.1f) > 10000)
            {
                // Gaps of 100000 or more close by 10% a frame; gaps from 10000 up to that move a
                // flat 10000.
                tmpGetGold += (tmpGold * 0.1f);
            }
            else
            {
                tmpGetGold += 10000;
            }
        }
        else if(tmpGold < 0)
        {
            if (tmpGold > -10)
            {
                tmpGetGold--;
            }
            else if (tmpGold > - 100)
            {
                tmpGetGold -= 10;
            }
            else if (tmpGold > -1000)
            {
                tmpGetGold -= 100;
            }
            else if (tmpGold > -10000)
            {
                tmpGetGold -= 1000;
            }
            else if ((tmpGold * 0.1f) < -10000 && tmpGetGold - (tmpGold * 0.1f) > 0)
            {
                tmpGetGold -= tmpGold * -0.1f;
            }
            else if ((tmpGold * 0.01f) < -10000 && tmpGetGold - (tmpGold * 0.01f) > 0)
            {
                tmpGetGold -= tmpGold * -0.01f;
            }
            else
            {
                tmpGetGold -= 10000;
            }

                
        }

        getGoldLabel.text = GlobalParam.NumChangeString(tmpGetGold);
    }

    /// <summary>
    /// Same stepping rules as GetGoldCounter, applied to skill points.
    /// </summary>
    private void GetDevelopCounter()
    {
        double tmpGold = GlobalParam.haveSkillPoint - tmpDevelopPoint;

        if (tmpGold > 0)
        {
            if (tmpGold < 10)
            {
                tmpDevelopPoint ++;
            }
            else if (tmpGold < 100)
            {
                tmpDevelopPoint += 10;
            }
            else if (tmpGold < 1000)
            {
                tmpDevelopPoint += 100;
            }
            else if (tmpGold < 10000)
            {
                tmpDevelopPoint += 1000;
            }
            else if ((tmpGold * 0.1f) > 10000)
            {
                tmpDevelopPoint += (tmpGold * 0.1f);
            }
            else
            {
                tmpDevelopPoint += 10000;
            }
        }
        else if (tmpGold < 0)
        {
            if (tmpGold > -10)
            {
                tmpDevelopPoint--;
            }
            else if (tmpGold > -100)
            {
                tmpDevelopPoint -= 10;
            }
            else if (tmpGold > -1000)
            {
                tmpDevelopPoint -= 100;
            }
            else if (tmpGold > -10000)
            {
                tmpDevelopPoint -= 1000;
            }
            else if ((tmpGold * 0.1f) < -10000 && tmpDevelopPoint - (tmpGold * 0.1f) > 0)
            {
                tmpDevelopPoint -= tmpGold * -0.1f;
            }
            else if ((tmpGold * 0.01f) < -10000 && tmpDevelopPoint - (tmpGold * 0.01f) > 0)
            {
                tmpDevelopPoint -=  tmpGold * -0.01f;
            }
            else
            {
                tmpDevelopPoint -= 10000;
            }

            
        }

        developPoint.text = GlobalParam.NumChangeString(tmpDevelopPoint);
    }
}
