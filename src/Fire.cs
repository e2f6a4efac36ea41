using UnityEngine;
//This should be self-explainitory.
public class Fire : MonoBehaviour {
    //Public varibles
    public GameObject shot;
    public float rechargeTime;
    public Vector3 gravity;
    public Vector3 offset;
    public float rechargeValue;
    public bool ForceEnemyShot = false;
    public bool FireChild;
    //Runs when the script is set in the object.
    Transform Level;
	void Start () {
        Level = GameObject.FindGameObjectWithTag("Level").transform;
	}
    //Shoot projectiles.
    public void shoot()
    {
        if(rechargeValue <= 0)
        {
            Debug.Log(name + " spawned " + shot.name);
            Vector3 nOffset = new Vector3(offset.x * (Mathf.Sign((transform.rotation.y - transform.rotation.z) - 0.5f)), offset.y*gravity.y, offset.z);
            //Spawn a clone of the shot and have it face the same way.
            GameObject thisShot;
            if (!FireChild)
            {
                thisShot = Instantiate(shot, Level);
                thisShot.transform.position = transform.position + nOffset;
                thisShot.transform.rotation = transform.rotation;
            }
            else
                thisShot = Instantiate(shot, transform);
            //Make sure it doesn't rotate oddly.
            if (thisShot.GetComponent<LockRotation>() != null)
            {
                thisShot.GetComponent<LockRotation>().Start();
            }
            thisShot.GetComponent<Gravity>().gravityForThisObject = gravity;
            thisShot.SetActive(true);
            if(ForceEnemyShot)
            {
                thisShot.tag = "Enemy";
            }
            rechargeValue = rechargeTime;
        }
    }
    //Recharge the gun.
    void Update () {
        rechargeValue -= Time.deltaTime;
    }
}
