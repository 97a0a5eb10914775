/*
 * Setting Number redraws its decimal digits onto the images, right-aligned, and negative values
 * show without a sign.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Draws a number with one digit sprite per image, right-aligned; unused leading images are
/// hidden.
/// </summary>
public class IntToImage : MonoBehaviour
{
    public Sprite[] digits = new Sprite[10];
    public Image[] images;
    private int number;

    public int Number
    {
        get { return number; }
        set
        {
            number = value;
            string text = Mathf.Abs(value).ToString();
            for (int i = 0; i < images.Length; i++)
            {
                // Digits line up from the right: with 3 images and 42, text is "42" and textIndex
                // runs -1, 0, 1, so image 0 hides and images 1 and 2 show 4 and 2.
                int textIndex = text.Length - images.Length + i;
                images[i].enabled = textIndex >= 0;
                if (textIndex >= 0)
                {
                    images[i].sprite = digits[text[textIndex] - '0'];
                }
            }
        }
    }

    public void ChangeColor(Color color)
    {
        foreach (Image image in images)
        {
            image.color = color;
        }
    }
}
