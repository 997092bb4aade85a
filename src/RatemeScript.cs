/*
 * On start, asks EtceteraAndroid to prompt for a review, passing the hours until the first prompt
 * before the hours between prompts, unlike the field order.
 */
using UnityEngine;

public class RatemeScript : MonoBehaviour
{
    public int launchCount = 3;
    public int hoursBetwenReview = 2;
    public int hourseUntilFirstPromot = 1;
    public string reviewTitle = "480 BC";
    public string reviewMessage = "Please support 480BC by voting it a 5!";
    public string iTunesURL = string.Empty;
    public string droidURL = "droidURL";

    public void Start()
    {
        EtceteraAndroid.askForReview(this.launchCount, this.hourseUntilFirstPromot, this.hoursBetwenReview, this.reviewTitle, this.reviewMessage, this.droidURL);
    }
}
