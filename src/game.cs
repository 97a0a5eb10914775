/*
 * Fills one listing card: SetUpGame sets the title, star rating, new badge and link, and starts
 * StartLoad to download the icon and then the cover into their Image components. Install opens the
 * stored link with Application.OpenURL.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class game : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI title;
    [SerializeField]
    private Image icon;
    [SerializeField]
    private Image cover;

    [SerializeField]
    private Image logo;
    [SerializeField]
    private Image[] stars = new Image[5];

    [SerializeField]
    private Color starActif;
    [SerializeField]
    private Color startInActif;

    [SerializeField]
    private GameObject isNewGame;

    string link = string.Empty;

    private void SetStars(int nbr)
    {
        // Colours the first nbr of the five stars active and the rest inactive; 0 leaves all
        // inactive and anything above 5 fills all.
        for (int i = 0; i < 5; i++)
        {
            if (i < nbr)
                stars[i].color = starActif;
            else
                stars[i].color = startInActif;
        }
    }

    public void Install()
    {
        Application.OpenURL(link);
    }

    public void SetUpGame(string titleS, string iconS, string coverS, string logoS, float nbrStars, string linkS, bool isNew = false)
    {
        StartCoroutine(StartLoad(iconS, coverS));

        // A null or empty title keeps the current text, and a null link keeps the previous one.
        if (titleS != null && titleS != string.Empty)
            title.text = titleS;


        if (linkS != null)
            link = linkS;

        // Ratings round up: 3.2 shows 4 stars.
        SetStars(Mathf.CeilToInt(nbrStars));

        isNewGame.SetActive(isNew);
    }
    private IEnumerator StartLoad(string iconL, string coverL)
    {
        // The two downloads run one after the other, and an empty path skips that image.
        if (iconL != string.Empty)
        {
            WWW www = new WWW(iconL);

            yield return www;

            // Uses the whole texture, with the pivot at the bottom-left; a failed download keeps the current sprite.
            Sprite spriteI = www.error != null ? null : Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0, 0));
            if (spriteI != null)
            {
                icon.sprite = spriteI;
            }
        }

        if (coverL != string.Empty)
        {
            WWW www = new WWW(coverL);

            yield return www;

            Sprite spriteI = www.error != null ? null : Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0, 0));
            if (spriteI != null)
            {
                cover.sprite = spriteI;
            }
        }
        yield return 0;

    }


}
