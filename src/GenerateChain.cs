/*
 * Builds a chain by nesting copies of this object, each one the child of the previous link, and
 * adds a fixed rotation to an object and every descendant. Generate works from a template with
 * this component removed, so the links cannot generate further links.
 */
using UnityEngine;

public class GenerateChain : MonoBehaviour {

    public int Length;
    public float Distance;
    public Vector3 Degree;

    public void Generate(){

        // The template clones this object's whole hierarchy, including any children it already
        // has.
        GameObject Spawned = Instantiate(gameObject);

        Spawned.name = gameObject.name;
        DestroyImmediate(Spawned.GetComponent<GenerateChain>());

        GameObject LastChield = gameObject;

       for(int i = 0; i < Length; i++){
            GameObject obj = Instantiate(Spawned, LastChield.transform);

            obj.transform.localPosition = new Vector3(0, Distance, 0);
            obj.transform.localScale = Vector3.one;
            obj.name = Spawned.name + (i + 1);
            DestroyImmediate(obj.GetComponent<GenerateChain>());
            LastChield = obj;
        }

        Destroy(Spawned);
    }

    public void RotateChain(GameObject WorkOn, int Sign = 1){
        
        Vector3 euler = WorkOn.transform.localEulerAngles;

        euler += Degree;

        WorkOn.transform.localRotation = Quaternion.Euler(euler);

        foreach(Transform child in WorkOn.transform){
        
            RotateChain(child.gameObject, -Sign);
        }
    }
}
