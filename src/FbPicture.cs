/*
 * Shows the sprite handed to SetPicture in the picture image.
 */
using UnityEngine;
using UnityEngine.UI;

public class FbPicture : MonoBehaviour
{
    public Image picture;

    public void SetPicture(Sprite sprite)
    {
        picture.sprite = sprite;
    }
}
