/*
 * Shows three startup tips by sliding one material's texture offset, with game time slowed while
 * each is on screen, then hides itself and restores normal speed. Update starts the coroutine on
 * every frame until the tips are done, and the static flags record which tips have already shown,
 * so later coroutine runs skip them.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TipsScript : MonoBehaviour {
    public static bool Tipsdone = false;
    public static bool tipsOn = true;
    public static bool avoid;
    public static bool hit;
    public static bool controls;

    /// <summary>
    /// The tips only start while the menu is closed.
    /// </summary>
    public void Update() {
        if (!RenderCamera.menuOn && !Tipsdone) StartCoroutine(TipsDisplay());
        tipsOn = ButtonSelection.startupTipsOn;
    }

    public IEnumerator TipsDisplay() {
        if (!RenderCamera.menuOn && tipsOn && !Tipsdone) {
            if (!controls) {
                // WaitForSeconds uses scaled time, so at 0.01 the 0.04 second wait lasts about 4
                // real seconds.
                Time.timeScale = 0.01f;
                gameObject.transform.position = new Vector3(-.1f, gameObject.transform.position.y, gameObject.transform.position.z);
                gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0));
                yield return new WaitForSeconds(0.04f);
                controls = true;
            }
            if (!avoid) {
                Time.timeScale = 0.01f;
                gameObject.transform.position = new Vector3(-.1f, gameObject.transform.position.y, gameObject.transform.position.z);
                // An x offset of 0.333 shows the second third of the texture.
                gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.333f, 0));
                yield return new WaitForSeconds(0.015f);
                avoid = true;
            }
            if (!hit) {
                gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.666f, 0));
                // The time scale is still 0.01, so this wait lasts about 1.5 real seconds.
                yield return new WaitForSeconds(0.015f);
                hit = true;
   
                gameObject.renderer.enabled = false;
                Time.timeScale = 1;
                tipsOn = false;
                Tipsdone = true;

            }
        }

        if (Tipsdone) {
            // Once the tips are done, each run moves the object to x = 9.
            gameObject.transform.position = new Vector3(9, gameObject.transform.position.y, gameObject.transform.position.z);
        }

    }

}
