/*
 * Draws image[currentImage] full-screen. Once perImageTime[0] runs out and the Score scene has
 * fully streamed, it survives the load into Score. There it hands image[0] to the GuiTexture and
 * destroys itself.
 */
using UnityEngine;

public class AlternativeEnding : MonoBehaviour
{
    public Texture2D[] image;
    public float[] perImageTime;

    private int currentImage;
    private Rect rect;

    private bool loadLevel;
    

    public void Update()
    {

        if (!loadLevel)
        {
            // Counts down the array entry itself, so the timer is spent once.
            perImageTime[0] -= Time.deltaTime;
            if (perImageTime[0] < 0)
            {
                loadLevel = true;
            }
        }
        else
        {
            // The second check keeps a load from being started from inside Score.
            if (Application.GetStreamProgressForLevel((int)Scenes.List.Score) == 1 && Application.loadedLevel != (int)Scenes.List.Score)
            {
                DontDestroyOnLoad(gameObject);
                Application.LoadLevel((int)Scenes.List.Score);
                loadLevel = false;
            }
        }

        // Polled every frame after the load until GUIRoot exists.
        if (Application.loadedLevel == (int)Scenes.List.Score)
        {
            GameObject hud = GameObject.Find("GUIRoot");
            if (hud != null)
            {
                GameObject textureObject = GameObject.Find("GUITexture");
                GuiTexture gt = textureObject.GetComponent(typeof(GuiTexture)) as GuiTexture;
                gt.SetTexture(image[0]);

                Destroy(gameObject);
            }
        }
    }

    public void OnGUI()
    {
        rect = new Rect(0, 0, Screen.width, Screen.height);
        GUI.DrawTexture(rect, image[currentImage]);
    }
}
