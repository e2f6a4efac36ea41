using UnityEngine;
using UnityEngine.UI;

public class NewerMove : MonoBehaviour {
    public Rigidbody player;//the player
    public float direction;
    public float smoothSpeed;//not used anymore
    float force = 4f;//move force
    public float maxSpeed = 1f;//max speed proportional to force
    public int playerNumber = 1;

	// Use this for initialization
	void Start () {
        if (playerNumber > PlayerPrefs.GetInt("NumberOfPlayers"))
        {
            Destroy(this);
        }
        else
        {
            if (playerNumber == 1)
            {
                player = GetComponent<PlayerSearcher>().searchPlayer1().GetComponent<Rigidbody>();
            }
            if (playerNumber == 2)
            {
                player = GetComponent<PlayerSearcher>().searchPlayer2().GetComponent<Rigidbody>();
            }
        }
        
	}
	
	// Update is called once per frame
	void Update () {
        if (Time.timeScale == 0)
        {
            return;
        }
        if (playerNumber <= PlayerPrefs.GetInt("NumberOfPlayers"))
        {
            if (player == null)
            {
                if (playerNumber == 1)
                {
                    player = GetComponent<PlayerSearcher>().searchPlayer1().GetComponent<Rigidbody>();
                }
                if (playerNumber == 2)
                {
                    player = GetComponent<PlayerSearcher>().searchPlayer2().GetComponent<Rigidbody>();
                }
            }
            var tempPos = player.transform.localPosition;//Ensures that the player stays on a specific z coordinate
            tempPos.z = 0;
            player.transform.localPosition = tempPos;


            if (direction != 0)
            {
                float look = 90 + 90 * direction;
                if (player.GetComponent<Gravity>().gravityForThisObject.y > 0)
                {
                    player.transform.localEulerAngles = new Vector3(player.transform.localEulerAngles.x, look + 180, player.transform.localEulerAngles.z);
                }
                else
                {
                    player.transform.localEulerAngles = new Vector3(player.transform.localEulerAngles.x, look, player.transform.localEulerAngles.z);
                }//turns player


                player.velocity = new Vector3(player.transform.right.x * force * maxSpeed, player.velocity.y);//adds velocity equal to the movement force times maxSpeed
            }
            else
            {
                player.velocity = new Vector3(player.velocity.x / (1 + 10 * Time.deltaTime), player.velocity.y, 0);//used to create the slidy effect
            }

            if (Mathf.Abs(player.velocity.x) > 0.0000001)//expression has no real meaning except returning true if it's not 0, but some floats exist in which they are small enough to count as zero but floats are rounded and the not equals operator is used, hence the expression
            {//if the character is moving at all, moving animation starts
                player.GetComponent<WalkAnimation>().active = true;
                player.GetComponent<WalkAnimation>().speed = player.velocity.x * 100;//speed of movement animation
                player.GetComponent<WalkAnimation>().directionModifier = (int) Mathf.Sign(player.transform.localRotation.y + 90);//makes sure the animation plays in the right direction (flips if the player flips0
            }
            else
            {
                player.GetComponent<WalkAnimation>().active = false;//stops animation if not moving
            }
            if(Mathf.Abs(player.velocity.x) >= maxSpeed * force)
            {
                player.velocity = new Vector3(maxSpeed * force * Mathf.Sign(player.velocity.x), player.velocity.y);
            }
            //clamps speed to maxSpeed times force

            
        }
	}
}
