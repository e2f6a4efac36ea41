/*
 * Cycles textures or sprites, one step every FrameRate seconds. Sprite mode swaps the Image
 * sprite, and material mode writes the same texture to four texture properties of each renderer
 * material. In material mode, a nonzero Quality preference only assigns one frame per material at
 * start and then removes the component, so animation runs only when Quality is 0 or unset.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimateTexture : MonoBehaviour {

    public float FrameRate = .1f;
    public Texture[] Textures;
    public int counter;
    public bool AffectBaseMaterial;
    public bool AffectSprite;

    public Sprite[] Sprites;

    float elapsed;
    Image image;
	
	void Start () {
        if(PlayerPrefs.GetInt("Quality") != 0 && !AffectSprite) {
            Material[] Materials = gameObject.GetComponent<Renderer>().materials;
            foreach (Material i in Materials) {
                i.SetTexture("_MainTex", Textures[counter]);
                i.SetTexture("_Top", Textures[counter]);
                i.SetTexture("_Bottom", Textures[counter]);
                i.SetTexture("_Side", Textures[counter]);
                counter++;

                if (counter >= Textures.Length) {
                    counter = 0;
                }
                elapsed -= FrameRate;
            }
            Destroy(this);
        }
        if(AffectSprite) {
            image = GetComponent<Image>();
        }
	}
	
	// Update is called once per frame
	void Update () {

        elapsed += Time.deltaTime;

       
        if(elapsed >= FrameRate) {
            if(AffectSprite) {
                image.sprite = Sprites[counter];

                counter++;
                if (counter >= Sprites.Length) {
                    counter = 0;
                }
                elapsed -= FrameRate;
            } else {
            Material[] Materials = gameObject.GetComponent<Renderer>().materials;
            // For each material, counter advances and elapsed drops by FrameRate, so neighbouring
            // materials show successive frames. With two materials and counter 0, they get frames
            // 0 and 1, counter becomes 2, and the next step waits about two frame periods.
            foreach (Material i in Materials) {
                i.SetTexture("_MainTex", Textures[counter]);
                i.SetTexture("_Top", Textures[counter]);
                i.SetTexture("_Bottom", Textures[counter]);
                i.SetTexture("_Side", Textures[counter]);
                counter++;


                if (counter >= Textures.Length) {
                    counter = 0;
                }
                elapsed -= FrameRate;
            }
        }
        }

    }
}
