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
            perImageTime[0] -= Time.deltaTime;
            if (perImageTime[0] < 0)
            {
                loadLevel = true;
            }
        }
        else
        {
            if (Application.GetStreamProgressForLevel(2) == 1 && Application.loadedLevel != 2)
            {
                DontDestroyOnLoad(gameObject);
                Application.LoadLevel(2);
                loadLevel = false;
            }
        }

        if (Application.loadedLevel == 2)
        {
            GameObject hud = GameObject.Find("GUIRoot");
            if (hud != null)
            {
                GameObject texture = GameObject.Find("GUITexture");
                GuiTexture gt = texture.GetComponent(typeof(GuiTexture)) as GuiTexture;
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
