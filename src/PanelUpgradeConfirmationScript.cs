/*
 * Shows a confirmation popup for an upgradable object. Init stores the object's UpgradableScript,
 * shows the panel at full scale and pauses the game. Confirm and Cancel both hide the panel again
 * by moving it to hiddenPos at zero scale, then resume and fade out. Confirm also calls
 * LevelUp(true) on the stored script, so it needs an earlier Init with a non-null object.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PanelUpgradeConfirmationScript : MonoBehaviour
{

    public Mapper mapper;
    public Transform hiddenPos;

    private UpgradableScript upgradableScript;

    public void Init(GameObject upgradableGameObject)
    {
        if (upgradableGameObject != null)
        {
            transform.localPosition = Vector3.zero;
            transform.localScale = Vector3.one;
            upgradableScript = upgradableGameObject.GetComponent<UpgradableScript>();

            mapper.gameManager.Pause();
            Fade.FadeIn();

        }
    }

    public void Confirm()
    {
        upgradableScript.LevelUp(true);
        transform.localPosition = hiddenPos.localPosition;
        transform.localScale = Vector3.zero;

        mapper.gameManager.Resume();
        Fade.FadeOut();
    }

    public void Cancel()
    {
        transform.localPosition = hiddenPos.localPosition;
        transform.localScale = Vector3.zero;
        mapper.gameManager.Resume();
        Fade.FadeOut();
    }
}
