/*
 * Fades an object's materials to transparent at speed alpha per second. Once the most opaque
 * materials reach zero, it ends the fade by respawning the level, recording a win and reloading
 * the scene, calling Win, or destroying the object. It can also grow the object linearly or
 * exponentially while fading. EnemyStats adds this component to fade out dead enemies.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Fade : MonoBehaviour {
    public float speed;
    public bool expand;
    public bool ExpotentialExpand;
    public float expandSpeed;
    public bool restartOnDeath;
    public bool SmartRestartOnDeath;
    public bool makeTransperent;
    float count;
    public bool AffectChildren = true;
    Vector3 BaseScale;
    float Transperency;
    bool[] Worthy;
    Material[] myMaterials;
    // Use this for initialization
    void Start () {
        BaseScale = gameObject.transform.localScale;
        if (AffectChildren)
        {
            // GetComponentsInChildren includes this object's own renderers, so all their materials
            // fade together.
            Renderer[] children = GetComponentsInChildren<Renderer>();
            List<Material> mats = new List<Material>();
            foreach(Renderer r in children)
            {
                mats.AddRange(r.materials);
            }
            myMaterials = mats.ToArray();
        }
        else
        {
            myMaterials = gameObject.GetComponent<Renderer>().materials;
        }
        Worthy = new bool[myMaterials.Length];
        // Worthy marks the materials tied for the highest starting alpha, so fainter ones cannot
        // end the fade early; with alphas 1 and 0.3, only the first decides.
        float maxAlpha = 0;
        for (int i = 0; i < Worthy.Length; i++)
        {
            if (myMaterials[i].color.a >= maxAlpha)
            {
                maxAlpha = myMaterials[i].color.a;
            }
        }
        for (int i = 0; i < Worthy.Length; i++)
        {
            if (myMaterials[i].color.a >= maxAlpha)
            {
                Worthy[i] = true;
            }
            else
            {
                Worthy[i] = false;
            }
        }
	}
	
	// Update is called once per frame
	void Update () {
        // Transperency becomes the lowest alpha among worthy materials this frame. If none qualify
        // it stays 1 and the fade never completes.
        Transperency = 1;
        for(int i = 0; i < myMaterials.Length; i++){
            Material MyMat = myMaterials[i];
            try
            {
                if (!MyMat.HasProperty("_Color"))
                {
                    continue;
                }
                if (makeTransperent)
                {
                    // These settings switch the material to alpha blending. They run only in the
                    // first Update because makeTransperent is cleared after the loop.
                    MyMat.SetFloat("_Mode", 2);
                    MyMat.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
                    MyMat.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
                    MyMat.SetInt("_ZWrite", 0);
                    MyMat.DisableKeyword("_ALPHATEST_ON");
                    MyMat.EnableKeyword("_ALPHABLEND_ON");
                    MyMat.DisableKeyword("_ALPHAPREMULTIPLY_ON");
                    MyMat.renderQueue = 3000;
                }
                // A material that reaches full alpha later also becomes worthy.
                if (MyMat.color.a == 1)
                {
                    Worthy[i] = true;
                }
                // Alpha is clamped at 0; at speed 1.5 a fully opaque material takes about two
                // thirds of a second.
                MyMat.color = new Color(MyMat.color.r, MyMat.color.g, MyMat.color.b, Mathf.Max(0, MyMat.color.a - Time.deltaTime * speed));
                if (Worthy[i])
                {
                    if (MyMat.color.a <= Transperency)
                    {
                        Transperency = MyMat.color.a;
                    }
                }
            }
            catch
            {
                // An exception on one material is logged and the loop continues with the next.
                Debug.Log("Error!");
            }
        }
        if(Transperency <= 0)
        {
            if(SmartRestartOnDeath)
            {
                try
                {
                    // With no Level-tagged object this access throws, and the catch counts a
                    // Player 2 win and reloads the scene.
                    if (GameObject.FindGameObjectWithTag("Level").name == "DestroyMe")
                    {
                        string CurLev = SceneManager.GetActiveScene().name;
                        foreach (GameObject g in GameObject.FindGameObjectsWithTag("Level"))
                        {
                            DestroyImmediate(g);
                        }
                        // The level is rebuilt from a Resources prefab named after the active
                        // scene.
                        GameObject g2 = Instantiate(Resources.Load<GameObject>("Levels\\" + CurLev));
                        g2.name = CurLev;
                        return;
                    }
                }
                catch
                {
                    PlayerPrefs.SetInt("Player2Wins", PlayerPrefs.GetInt("Player2Wins") + 1);
                    Debug.Log("Player 2 died!");
                    DestroyImmediate(this);
                    SceneManager.LoadScene(Application.loadedLevel);
                }
                
            }
            // Reached when SmartRestartOnDeath is off or the level is not named DestroyMe.
            if (restartOnDeath)
            {
                // With a Win component the object stays and Win.win() ends the fade; this is how
                // the EnemyStats win path finishes.
                if (this.gameObject.GetComponent<Win>() != null)
                {
                    gameObject.GetComponent<Win>().win();
                    return;
                }
                else
                {
                    PlayerPrefs.SetInt("Player1Wins", PlayerPrefs.GetInt("Player1Wins") + 1);
                    Debug.Log("Player 1 died!");
                    DestroyImmediate(this);
                    SceneManager.LoadScene(Application.loadedLevel);
                }
            }
            // An object with neither restart flag is destroyed once faded.
            Destroy(gameObject);
        }
        makeTransperent = false;
        if (expand)
        {
            Vector3 curScale = gameObject.transform.localScale;
            gameObject.transform.localScale = new Vector3(curScale.x + Time.deltaTime * expandSpeed, curScale.y + Time.deltaTime * expandSpeed, curScale.z + Time.deltaTime * expandSpeed);
        }
        if(ExpotentialExpand)
        {
            count += Time.deltaTime;
            Vector3 curScale = BaseScale;
            // Exponential growth is recomputed from BaseScale each frame, so the scale is
            // BaseScale times expandSpeed raised to the elapsed seconds; expandSpeed 2 doubles it
            // each second. Because it is applied after the linear growth, it overrides that
            // growth.
            gameObject.transform.localScale = new Vector3(curScale.x * Mathf.Pow(expandSpeed, count), curScale.y * Mathf.Pow(expandSpeed, count), curScale.z * Mathf.Pow(expandSpeed, count));
        }
	}
}
