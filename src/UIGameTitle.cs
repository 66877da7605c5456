/*
 * One row of the install-reward list. SetParams fills the name and reward labels and stores the
 * install state and store URL. Refresh shows either the install button or the reward amount, and
 * InstallGame opens the stored URL.
 */
using UnityEngine;

public class UIGameTitle : MonoBehaviour
{
    public UILabel gameName;
    public UILabel amount;
    public GameObject installButton;

    public int gameIndex;
    private bool isInstalled = false;
    public bool IsInstalled{get {return isInstalled;} set{isInstalled = value;}}

    private UILabel amountLabel;
    private string marketURL = string.Empty;

    public void SetParams(int GameIndex, string GameName, int reward, bool installed, string url)
    {
        gameIndex = GameIndex; 
        gameName.text = GameName;
        amount.text = "+" + reward.ToString("#,##0");
        isInstalled = installed;
        marketURL = url;
        Refresh();
    }

    public void Refresh()
    {
        installButton.SetActive(!isInstalled);
        amount.transform.parent.gameObject.SetActive(isInstalled);
    }

    public void InstallGame()
    {
        Application.OpenURL(marketURL);
    }
}
