/*
 * Shows the end-of-run score panel. It starts hidden and appears once no "Player"-tagged object
 * exists, copying puntaje's text into score and updating a best score stored in PlayerPrefs.
 */
using UnityEngine;

public class scoreBar : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{
        Rect pixelRect = guiTexture.pixelInset;
        // The bar is stretched to the full screen width, keeping its other inset values.
        pixelRect.width = Screen.width;
        guiTexture.pixelInset = pixelRect;

        guiTexture.enabled = false;
        score.enabled = false;
        scoreBest.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        // ScoreScreen runs every frame after the player is gone. After the first save the best
        // equals the score, so no further write happens.
        if (!GameObject.FindWithTag("Player"))
        {
            ScoreScreen();
        }
    }

    void OnGUI()
    {
        Color col = guiTexture.color;
        // opacidad is applied on each GUI pass, so the bar's alpha follows that field.
        col.a = opacidad;
        guiTexture.color = col;
    }

    public GUIText score;
    public GUIText scoreBest;
    public GUIText puntaje;
    public float opacidad;

    public virtual void ScoreScreen()
    {
        guiTexture.enabled = true;
        score.enabled = true;
        scoreBest.enabled = true;
        score.text = "Score: " + puntaje.text;
        // Under movimiento's time scale of 2 the "max" key is used; a scale above 3 keeps a
        // separate best under "max2".
        if (Time.timeScale <= 3)
        {
            // GetInt returns 0 for a missing key, so on a first run any positive score becomes the
            // best.
            int maximo = PlayerPrefs.GetInt("max");
            scoreBest.text = "Best: " + maximo;
            // puntaje's text must be a plain integer, as int.Parse throws otherwise.
            if (int.Parse(puntaje.text) > maximo)  PlayerPrefs.SetInt("max", int.Parse(puntaje.text));
        }
        else
        {
            int maximo = PlayerPrefs.GetInt("max2");
            scoreBest.text = "Best: " + maximo;
            if (int.Parse(puntaje.text) > maximo) PlayerPrefs.SetInt("max2", int.Parse(puntaje.text));
        }
        // The live counter is hidden once the final score panel is shown.
        puntaje.enabled = false;
    }
}
