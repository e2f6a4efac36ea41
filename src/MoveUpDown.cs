/*
 * Bobs an object up and down around its starting position. A UI Image moves by anchored position,
 * and any other object moves by local position.
 */
using UnityEngine;
using UnityEngine.UI;
public class MoveUpDown : MonoBehaviour{

    Image image;
    public float Speed;
    public float Strength;
    private Vector3 Base;
    private bool UIMode;
	// Use this for initialization
	void Start () {
        image = GetComponent<Image>();
        if(image != null) {
            Base = image.rectTransform.anchoredPosition;
            UIMode = true;
        } else {
            Base = transform.localPosition;
        }
	}
	
	// Update is called once per frame
	void Update () {

       
        // The y value is base + sin(time × Speed) × Strength, so Speed 2 and Strength 10 swing ±10
        // units every 3.14 s; the base from Start overrides any other movement.
        if(UIMode) {
            image.rectTransform.anchoredPosition = new Vector2(Base.x, Base.y + Mathf.Sin(Time.time * Speed) * Strength);
        } else {
            transform.localPosition = new Vector3(Base.x, Base.y + Mathf.Sin(Time.time * Speed) * Strength, Base.z);
        }
	}
}
