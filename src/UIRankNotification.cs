/*
 * Animates a change in rank. It shows this object in place of another leaderboard object, plays a
 * tournament scale tween and then colors and points an arrow by the direction of the change. It
 * then counts the label from the previous to the new rank with iTween. Each count step updates
 * previousAmount, so the next change starts from the number on screen. Ranks above 20 show "---".
 * With popInHide, the pop-in object is shown for ranks up to 20 and tweened away after a count
 * ends above 20.
 */
using UnityEngine;
using System.Collections;

public class UIRankNotification : MonoBehaviour
{
    public UISprite arrow;
    public TweenPosition arrowTP;

    public TweenScale tournamentTS;
    public UILabel rankNumLabel;

    public bool popInHide;
    public TweenScale popInTS;
    [SerializeField]
    GameObject leaderboardThingToReplace;
    private int rank;
    public Vector3 upDirection = Vector3.zero;
    public Vector3 downDirection = Vector3.zero;
    public float progressMaxDelta = 2f;
    /// <summary>
    /// Starting value for the first count and for the unchanged-rank check.
    /// </summary>
    private int previousAmount = 10;

    private Color colorGreen = Color.green;
    private Color colorRed = Color.red;
    private Color colorWhite = Color.white;
    private Vector3 pointUp = new Vector3(0, 0, 90);
    private Vector3 pointDown = new Vector3(0, 0, 270);

    #region External Calls
    public void ShowRankChange(int currentAmount)
    {
        Debug.Log(string.Format("ShowRankChange({0})", currentAmount));
        NGUITools.SetActive(leaderboardThingToReplace, false);
        NGUITools.SetActive(gameObject, true);

        // An unchanged rank still shows this object but starts no animation.
        if (currentAmount == previousAmount)
        {
            return;
        }
        else
        {
            if (popInHide)
            {
                // With popInHide, a rank above 20 while the pop-in is already hidden stops here
                // with no count; a rank of 20 or better shows the pop-in and plays its tween in
                // reverse.
                if (currentAmount > 20)
                {
                    if (popInTS.gameObject.activeSelf == false)
                    {
                        return;
                    }
                }
                else
                {
                    NGUITools.SetActive(popInTS.gameObject, true);
                    popInTS.Play(false);
                }
            }


            StartCoroutine(yieldShowRankChange(currentAmount));
        }
    }

    private IEnumerator yieldShowRankChange(int currentAmount)
    {
        tournamentTS.Reset();
        tournamentTS.Play(true);
        // Waits for the tween's delay plus duration, so the count starts after the scale tween
        // ends.
        yield return new WaitForSeconds(tournamentTS.delay + tournamentTS.duration);

        CountUp(currentAmount);
    }
    #endregion

    #region Internal Rank Counting Processes
    private void CountUp(int currentAmount)
    {
        // A lower number is a better rank: going from 10 to 4 turns the label and arrow green,
        // points the arrow up and moves it from downDirection to upDirection, while going from 4
        // to 12 does the opposite in red.
        rankNumLabel.color = currentAmount < previousAmount ? colorGreen : colorRed;
        arrow.color = currentAmount < previousAmount ? colorGreen : colorRed;
        arrowTP.from = currentAmount < previousAmount ? downDirection : upDirection;
        arrowTP.to = currentAmount < previousAmount ? upDirection : downDirection;
        arrow.gameObject.transform.rotation = currentAmount < previousAmount ? Quaternion.Euler(pointUp) : Quaternion.Euler(pointDown);
        StartCoroutine(ShowArrow());

        int mStart = 0;

        // The tween runs linearly over progressMaxDelta seconds and ignores time scale. It calls
        // SetRankAmount as it runs and FixRankAmount with the target rank at the end.
        Hashtable countUpParams = new Hashtable
        {
            {"name", "CountUp"}, 
            {"from",previousAmount}, 
            {"to", currentAmount},
            {"time", progressMaxDelta},
            {"easetype", iTween.EaseType.linear},
            {"ignoretimescale",true},
            {"onupdate","SetRankAmount"},
            {"onupdateparams",mStart},
            {"oncomplete","FixRankAmount"},
            {"oncompleteparams",currentAmount}
        };

        iTween.ValueTo(gameObject, countUpParams);
    }

    private void SetRankAmount(int amount)
    {
        previousAmount = amount;
        // The format adds group separators, so 1234 shows as "1,234".
        rankNumLabel.text = amount.ToString("###,###,###,##0");
    }

    private void FixRankAmount(int amount)
    {
        rank = amount;
        rankNumLabel.text = amount.ToString("###,###,###,##0");

        // The green or red color is cleared two seconds after the count ends.
        StartCoroutine(ResetColor(2.0f));

        if (amount > 20)
        {
            rankNumLabel.text = "---";
            if (popInHide)
            {
                 StartCoroutine(PopIn());
            }
        }
    }

    private IEnumerator ResetColor(float delay)
    {
        yield return new WaitForSeconds(delay);
        rankNumLabel.color = colorWhite;
    }
    #endregion

    /// <summary>
    /// The arrow stays visible for its position tween's delay plus duration.
    /// </summary>
    private IEnumerator ShowArrow()
    {
        NGUITools.SetActive(arrow.gameObject, true);
        yield return new WaitForSeconds(arrowTP.delay + arrowTP.duration);
        NGUITools.SetActive(arrow.gameObject, false);
    }

    private IEnumerator PopIn()
    {
        // The pop-in tween plays forward, and the object is deactivated once the tween's time has
        // passed.
        popInTS.Play(true);
        yield return new WaitForSeconds(popInTS.duration + popInTS.delay);
        NGUITools.SetActive(popInTS.gameObject, false);
    }
}
