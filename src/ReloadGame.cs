/*
 * Returns to the Connect scene, resetting the user account when fbctr is initialized and
 * destroying the GlobalScript object first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ReloadGame : MonoBehaviour {

    public GameObject fbctrGO, globalScriptGO, FBeditorGO;

	public void Home()
    {
        if (fbctr.isInit)
            fbctr.UserAccount.Reset();
        GameObject go = FindObjectOfType<GlobalScript>().gameObject;
        Destroy(go, 0f);
        SceneManager.LoadScene("Connect");
    }

}
